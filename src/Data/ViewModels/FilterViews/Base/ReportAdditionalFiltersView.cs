/*
 * A modal dialog for extra report filters that lets Cancel roll back edits to the view model's
 * shared filter cache. Each OK copies every live entry to a twin key under the Org_ prefix as a
 * snapshot. Cancel restores each live key from its twin, or deletes it when no twin exists, then
 * raises a tunneling event. OK and Cancel are wired on first showing by finding the default and
 * cancel buttons in the logical tree.
 */
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.UI.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LogicalTreeHelperEx = VALNEVIK.Huxley.UI.Utilities.LogicalTreeHelperEx;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base
{
	public class ReportAdditionalFiltersView : Window, IReportAdditionalFiltersView
	{
		/// <summary>
		/// Marks snapshot keys; for example a live key Region is saved as Org_Region, and keys that
		/// already carry the prefix are skipped by backup and undo.
		/// </summary>
		public const string DataParamKey_SFL_Org_Prefix = "Org_";

		/// <summary>
		/// Passes null, so no cache is taken and backup and undo do nothing.
		/// </summary>
		public ReportAdditionalFiltersView()
			: this(null)
		{ }

		public ReportAdditionalFiltersView(IReportDataViewModel reportDataViewModel)
		{
			ShowInTaskbar = true;
			ResizeMode = ResizeMode.NoResize;
			Title = "Additional Filters";

			DataViewModel = reportDataViewModel;

			GetRFDataViewModelCache();

			// Without any earlier OK there is no snapshot yet, so the state on opening is taken as
			// the one a cancel returns to.
			if (IsCacheAvail && !SFLCache.Keys.Any(k => k.StartsWith(DataParamKey_SFL_Org_Prefix)))
				BackupChanges();
            
			IsVisibleChanged += OnVisibleChanged;
		}

		#region Fields

		/// <summary>
		/// Set once the matching handler is attached, so later showings do not attach it again.
		/// </summary>
		private bool HandlingOnOKClick;
		private bool HandlingCancelButtonClick;

		/// <summary>
		/// The dictionary taken from the view model and edited in place, so changes and snapshots
		/// land in the view model's own cache.
		/// </summary>
		private DictionaryEx SFLCache;

		#endregion
		#region Properties

		public IReportDataViewModel DataViewModel { get; private set; }

		#endregion

		#region Methods

		public virtual void OnFiltersReset()
		{
			
		}

		public virtual bool ResetFilters()
		{
			OnFiltersReset();
			return false;
		}

		#endregion

		#region Event Handlers
		private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Acts only on a hidden-to-shown change, so hiding the window does nothing here.
			if (!((bool)e.OldValue == false && (bool)e.NewValue == true))
				return;

			if (HandlingOnOKClick && HandlingCancelButtonClick)
				return;
			
			var children = LogicalTreeHelperEx.GetChildrenByType<Button>(this, true);

			if (children == null || children.Count <= 0)
				return;

			foreach (var element in children)
			{
				// A button that is both default and cancel receives both handlers; if one kind is
				// not found, the search repeats on the next showing.
				if (element.IsDefault && !HandlingOnOKClick)
				{
					HandlingOnOKClick = true;
					element.Click += OnOkButtonClick;
				}

				if (element.IsCancel && !HandlingCancelButtonClick)
				{
					HandlingCancelButtonClick = true;
					element.Click += OnCancelButtonClick;
				}

				if (HandlingOnOKClick && HandlingCancelButtonClick)
					break;
			}
		}

		private void OnOkButtonClick(object sender, RoutedEventArgs e)
		{
			BackupChanges();
		}
		private void OnCancelButtonClick(object sender, RoutedEventArgs e)
		{
			UndoChanges();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Shows the window as a modal dialog, with the specified owner.
		/// </summary>
		/// <param name="ownerWindow">The window to specify as the owner of this modal dialog.</param>
		/// <returns>
		/// The dialog result of the window.
		/// </returns>
		public bool? ShowWindow(IRFApplicationWindow ownerWindow)
		{
			if (ownerWindow != null)
				Owner = ownerWindow as Window;

			return ShowDialog();
		}
		#endregion

		#region Helper

		/// <summary>
		/// build uri for XAML resource relative to located executed assembly
		/// </summary>
		/// <returns>uri</returns>
		private Uri BuildUri(string path)
		{
			try
			{
				var assemblyFileName = Path.GetFileNameWithoutExtension(GetType().Assembly.FullName);
				return new Uri("/" + assemblyFileName + ";component/" + path, UriKind.Relative);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		private bool IsCacheAvail
		{
			get { return SFLCache != null; }
		}

		/// <summary>
		/// Get Cache  object through the report data view model
		/// </summary>
		private void GetRFDataViewModelCache()
		{
			if (IsCacheAvail)
				return;

			if (DataViewModel != null)
			{
				SFLCache = DataViewModel.SFLCache;
			}
		}

		private void BackupChanges()
		{
			if (!IsCacheAvail)
				return;

			// Keys are copied to a list first because the loop adds entries to the same
			// dictionary.
			var sFLCacheKeyList = SFLCache.Keys.ToList();
			foreach (var key in sFLCacheKeyList)
			{
				if (key.StartsWith(DataParamKey_SFL_Org_Prefix))
					continue;

				// Overwrites any older snapshot value, so each OK replaces the state Cancel
				// returns to.
				SFLCache[DataParamKey_SFL_Org_Prefix + key] = SFLCache[key];
			}
		}

		private void UndoChanges()
		{
			if (!IsCacheAvail)
				return;

			var sFLCacheKeyList = SFLCache.Keys.ToList();
			foreach (var key in sFLCacheKeyList)
			{
				if (key.StartsWith(DataParamKey_SFL_Org_Prefix))
					continue;

				object backupValue = null;
				// A key with no twin was added after the last snapshot, so it is removed; for
				// example Region restores from Org_Region if present, else is deleted.
				if (SFLCache.GetValue(DataParamKey_SFL_Org_Prefix + key, out backupValue))
				{
					SFLCache[key] = backupValue;
				}
				else
				{
					SFLCache.Remove(key);
				}
			}

			// Raised after the cache is restored, tunnelling from the window down, so child
			// controls can reload the restored values.
			RaisePreviewUndoChangesEvent();
		}

		#endregion

		#region Events
		public static readonly RoutedEvent PreviewUndoChangesEvent =
			EventManager.RegisterRoutedEvent("PreviewUndoChanges", RoutingStrategy.Tunnel, typeof(RoutedEventHandler),
			 typeof(ReportAdditionalFiltersView));

		public event RoutedEventHandler PreviewUndoChanges
		{
			add { AddHandler(PreviewUndoChangesEvent, value); }
			remove { RemoveHandler(PreviewUndoChangesEvent, value); }
		}

		private void RaisePreviewUndoChangesEvent()
		{
			var eventArgs = new RoutedEventArgs(PreviewUndoChangesEvent);
			RaiseEvent(eventArgs);
		}

		#endregion
	}
}
