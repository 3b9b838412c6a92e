/*
 * A WPF control that shows a text summary of an entity selection and opens a modal selection
 * window from its browse button. The constructor loads the control's style and watches visibility;
 * OnApplyTemplate finds the label and button parts, wires the click and fills the label. A click
 * builds the window through CreateWin, passes it the cache and settings, shows it, and then writes
 * the result to the label, the cache, PreSelectedIds, the EntitySelectionChanged event and, when
 * linked, a property of a bound object. SFLCache begins as a private dictionary and is swapped for
 * the enclosing filter view's shared cache once the control first becomes visible.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.Framework.Utilities;
using VALNEVIK.Huxley.UI.Framework.Utilities.Binding;
using VALNEVIK.Huxley.UI.Framework.ViewModels.Controls;
using VALNEVIK.Huxley.Utilities.Collections;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
	/// <summary>
	/// CreateWin builds EntSelctionWindow through Activator, so that type needs a public
	/// constructor taking the ids, and one taking the ids plus FilterParameters when those are set;
	/// without it Activator throws MissingMethodException.
	/// </summary>
	public abstract class BaseEntitySelectionControl<Ent, EntSelctionWindow> : BaseEntitySelectionControl,
	                                                                           IRibbonControl,
	                                                                           ISFLControl,
	                                                                           ISelectionControlWithTextBlock
		where Ent : class, IRFDataModel
		where EntSelctionWindow : BaseEntitySelectionWindow<Ent>
	{
		#region Constants

		/// <summary>
		/// Each cache key is a prefix plus the control's Name, so several controls can share one
		/// cache without collisions; the Org_ prefix wraps a complete key.
		/// </summary>
		private const string WindowName_Prefix = "Window_";
		private const string DataParamKey_SFL_Org_Prefix = "Org_";
		private const string DataParamKey_SFL_DisplayText_Prefix = "DisplayText_";
		private const string DataParamKey_SFL_PreSelectedIds_Prefix = "PreSelectedIds_";

		#endregion

		#region Var

		/// <summary>
		/// When true, UpdateLabel shows "All" for a multi-id nullable selection; any confirmed
		/// dialog result clears it.
		/// </summary>
		private bool _initiallySelectedAll;
		/// <summary>
		/// Keeps a reference to a cache created locally, so GetRFDataViewModelCache can tell by
		/// reference whether SFLCache is still local and should be replaced by the shared one.
		/// </summary>
		private DictionaryEx _detachedCache;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseEntitySelectionControl{Ent, EntSelctionWindow}" /> class.
		/// </summary>
		protected BaseEntitySelectionControl()
		{
			// In the designer no style is loaded and no handler is attached.
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}
			// The URI points at the concrete type's assembly, so the XAML must be compiled into
			// the same assembly as the derived control.
			var resourceDictionary
				= new ResourceDictionary { Source = BuildUri("Data/ViewModels/FilterViews/Common/BaseEntitySelectionControlTemplate.xaml") };
			// If the key is missing, the default style stays in place.
			if (resourceDictionary.Contains("baseEntitySelectionControlStyle"))
			{
				Style = resourceDictionary["baseEntitySelectionControlStyle"] as Style;
			}
			IsVisibleChanged += OnVisibleChanged;
		}

		#endregion

		#region Event

		public event EventHandler EntitySelectionBrowseButtonClicked;

		public event EntitySelectionChangedHandler EntitySelectionChanged;

		#endregion

		#region Properties

		public TextBlock TxtLabel { get; set; }

		private Button BtnBrowse { get; set; }

		#endregion

		/// <summary>
		/// Returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> subclass to associate with the
		///     <see cref="T:System.Windows.Controls.UserControl" />
		///     derived object.
		/// </summary>
		/// <returns>The class-specific subclass of <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />. </returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new SelectionControlAutomationPeer(this);
		}

		public void SetInitiallySelectedAll(bool initiallySelected)
		{
			_initiallySelectedAll = initiallySelected;
		}

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding
		///     layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the
		///     method is called just before a UI element displays in an application.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// A missing part leaves the property null, and every later use of the label or button
			// checks for null.
			TxtLabel = Template.FindName("PART_txtLabel", this) as TextBlock;
			BtnBrowse = Template.FindName("PART_btnBrowse", this) as Button;
			if (BtnBrowse != null)
			{
				BtnBrowse.Click += BtnBrowse_Click;
			}
			// Before the template is applied, TxtLabel is null and UpdateLabel does nothing, so
			// the label is filled here.
			UpdateLabel();
		}

		protected void UpdateLabel()
		{
			if (TxtLabel != null)
			{
				string displayText = IsSelectedValueNullable ? "Please select..." : "All";
				// A cached display text wins over any count-based text; it is read into its own
				// variable so that a missing key leaves the fallback in place.
				string cachedDisplayText;
				// Text cached after the last dialog takes priority over any text built from the
				// count.
				if (IsCacheAvail && SFLCache.GetValue(DataParamKey_SFL_DisplayText, out cachedDisplayText))
				{
					displayText = cachedDisplayText;
				}
				else
				{
					// Trace: a nullable control with 0 ids keeps "Please select...", and a
					// non-nullable one shows All. With 1 id the window supplies the text. With 3
					// ids, _initiallySelectedAll set and nullable, it shows All; otherwise it
					// shows Selectedoo.
					int count = PreSelectedIds == null ? 0 : PreSelectedIds.Count();
					if (!IsSelectedValueNullable && (count == 0))
					{
						displayText = RFStrings.All;
					}
					else if (count == 1)
					{
						// Building the window here can also create the local cache as a side
						// effect of CreateWin.
						displayText = CreateWin().GetSingleSelectionText(PreSelectedIds.First());
					}
					else if ((count > 1) && _initiallySelectedAll && IsSelectedValueNullable)
					{
						displayText = RFStrings.All;
					}
					else if (count > 1)
					{
						displayText = RFStrings.Selectedoo;
					}
				}
				TxtLabel.Text = displayText;
			}
		}

		protected virtual BaseEntitySelectionWindow CreateWin()
		{
			// The new cache is seeded with show-inactive = true. This makes IsCacheAvail true,
			// since that check requires a non-empty dictionary, so the window and the later writes
			// receive the cache.
			if (SFLCache == null)
			{
				SFLCache = new DictionaryEx();
				_detachedCache = SFLCache;
				SFLCache.Add(DataParamKey_SFL_IsShowInactiveItems, true);
			}
			if (FilterParameters == null)
			{
				return Activator.CreateInstance(typeof(EntSelctionWindow), PreSelectedIds) as BaseEntitySelectionWindow;
			}
			else
			{
				return Activator.CreateInstance(typeof(EntSelctionWindow), PreSelectedIds, FilterParameters) as BaseEntitySelectionWindow;
			}
		}

		private void BtnBrowse_Click(object sender, RoutedEventArgs e)
		{
			// The browse event fires before the window exists, so handlers can still change
			// PreSelectedIds or FilterParameters.
			if (EntitySelectionBrowseButtonClicked != null)
			{
				EntitySelectionBrowseButtonClicked.Invoke(this, EventArgs.Empty);
			}

			BaseEntitySelectionWindow win = CreateWin();
			if (win != null)
			{
				// A window with no name gets "Window_" plus the control's name.
				if (string.IsNullOrEmpty(win.Name))
				{
					win.Name = WindowName_Prefix + Name;
				}
				win.IsSelectedValueNullable = IsSelectedValueNullable;
				bool? isShowInactiveItems;
				// IsShowInactiveItems is copied only when the cache has the key; otherwise the
				// window keeps its own default.
				if (IsCacheAvail && SFLCache.GetValue(DataParamKey_SFL_IsShowInactiveItems, out isShowInactiveItems))
				{
					win.IsShowInactiveItems = isShowInactiveItems;
				}
				// The callback is attached only when the window has none, so a window's own
				// handler is not overridden.
				if (win.StoreInactiveItemsDefaultChecked == null)
				{
					win.StoreInactiveItemsDefaultChecked
						+= StoreInactiveItemsDefaultChecked;
				}
				if (IsCacheAvail)
				{
					win.SFLCache = SFLCache;
					win.SFLCacheKey_SortingColumnInfo = DataParamKey_SFL_SortingColumnInfo;
				}
				// The call blocks until the window closes; a null result leaves the label, cache
				// and ids unchanged.
				SelectedEntities entities = win.ShowEntitySelectionDialog();
				if (entities != null)
				{
					_initiallySelectedAll = false;
					switch (entities.SelectionType)
					{
						// With nothing selected, a nullable control shows an empty label and a
						// non-nullable one shows All.
						case EntitySelectionType.None:
							if (TxtLabel != null)
							{
								TxtLabel.Text = IsSelectedValueNullable ? string.Empty : RFStrings.All;
							}
							break;
						case EntitySelectionType.All:
							if (TxtLabel != null)
							{
								TxtLabel.Text = entities.ToString();
							}
							break;
						default:
							if (TxtLabel != null)
							{
								TxtLabel.Text = entities.ToString();
							}
							break;
					}
					// These per-control entries are what UpdateLabel and the next dialog read
					// back.
					if (IsCacheAvail)
					{
						if (TxtLabel != null)
						{
							SFLCache[DataParamKey_SFL_DisplayText] = TxtLabel.Text;
						}
						SFLCache[DataParamKey_SFL_IsShowInactiveItems] = entities.IsShowInactiveItems;
						SFLCache[DataParamKey_SFL_PreSelectedIds] = entities.SelectedEntityIds;
					}
					// The ids are updated before the event fires, so handlers see the new
					// selection.
					PreSelectedIds = entities.SelectedEntityIds;
					if (EntitySelectionChanged != null)
					{
						EntitySelectionChanged(this, new EntitySelectionChangedEventArgs(entities));
					}
					// The linked property is written only when LinkDataSource was called with
					// autoUpdate true.
					if (LinkDataSourceAutoUpdate && (_DataSource != null) && (_DataSourceProperty != null))
					{
						_DataSourceProperty.SetValue(_DataSource, entities.SelectedEntityIds, null);
					}
				}
			}
		}

		private Uri BuildUri(string path)
		{
			// The assembly name comes from the manifest module's file name without its extension.
			string assemblyName = Path.GetFileNameWithoutExtension(
				GetType().Assembly.ManifestModule.FullyQualifiedName);
			return new Uri(string.Format("/{0};component/{1}", assemblyName, path), UriKind.Relative);
		}

		#region Properties

		public RFDataParameterCollection FilterParameters { get; set; }
		public virtual IEnumerable<int> PreSelectedIds { get; set; }

		#endregion

		/// <summary>
		/// Removes both the current and the Org_ entries for this control, then restores the
		/// default label and clears the ids.
		/// </summary>
		public virtual void ResetControl()
		{
			if (IsCacheAvail)
			{
				SFLCache.Remove(DataParamKey_SFL_Org_DisplayText);
				SFLCache.Remove(DataParamKey_SFL_DisplayText);
				SFLCache.Remove(DataParamKey_SFL_Org_IsShowInactiveItems);
				SFLCache.Remove(DataParamKey_SFL_IsShowInactiveItems);
				SFLCache.Remove(DataParamKey_SFL_Org_PreSelectedIds);
				SFLCache.Remove(DataParamKey_SFL_PreSelectedIds);
			}

			if (TxtLabel != null)
			{
				TxtLabel.Text = IsSelectedValueNullable ? "Please select..." : "All";
			}

			PreSelectedIds = null;
		}

		#region ISFLControl Members

		#region Member Navigation

		public bool IsSelectedValueNullable { get; set; } = true;

		/// <summary>
		/// An empty dictionary counts as no cache.
		/// </summary>
		private bool IsCacheAvail
		{
			get { return (SFLCache != null) && SFLCache.Any(); }
		}

		/// <summary>
		/// Example: a control named "cboA" uses "DisplayText_cboA", and its Org_ variant is
		/// "Org_DisplayText_cboA".
		/// </summary>
		private string DataParamKey_SFL_DisplayText
		{
			get { return DataParamKey_SFL_DisplayText_Prefix + Name; }
		}

		private string DataParamKey_SFL_Org_DisplayText
		{
			get { return DataParamKey_SFL_Org_Prefix + DataParamKey_SFL_DisplayText; }
		}

		public string DataParamKey_SFL_IsShowInactiveItems
		{
			get { return DataParamKey_SFL_IsShowInactiveItems_Prefix + Name; }
		}

		private string DataParamKey_SFL_Org_IsShowInactiveItems
		{
			get { return DataParamKey_SFL_Org_Prefix + DataParamKey_SFL_IsShowInactiveItems; }
		}

		private string DataParamKey_SFL_IsShowInactiveItems_DefaultChecked
		{
			get { return DataParamKey_SFL_IsShowInactiveItemsDefaultChecked_Prefix + Name; }
		}

		private string DataParamKey_SFL_PreSelectedIds
		{
			get { return DataParamKey_SFL_PreSelectedIds_Prefix + Name; }
		}

		private string DataParamKey_SFL_Org_PreSelectedIds
		{
			get { return DataParamKey_SFL_Org_Prefix + DataParamKey_SFL_PreSelectedIds; }
		}

		private string DataParamKey_SFL_SortingColumnInfo
		{
			get { return DataParamKey_SFL_SortingColumnInfo_Prefix + Name; }
		}

		#endregion

		/// <summary>
		/// Can be called before the shared cache is found; the value goes into a local cache, which
		/// GetRFDataViewModelCache later carries over.
		/// </summary>
		public void SetIsShowInactiveItems(bool isShowInactiveItems)
		{
			if (SFLCache == null)
			{
				SFLCache = new DictionaryEx();
				_detachedCache = SFLCache;
			}
			if (SFLCache.ContainsKey(DataParamKey_SFL_IsShowInactiveItems))
			{
				SFLCache[DataParamKey_SFL_IsShowInactiveItems] = isShowInactiveItems;
			}
			else
			{
				SFLCache.Add(DataParamKey_SFL_IsShowInactiveItems, isShowInactiveItems);
			}
		}

		public void LinkDataSource(object dataSource, string propertyName)
		{
			LinkDataSource(dataSource, propertyName, false);
		}

		/// <summary>
		/// dataSource must be non-null because GetType is called on it; an unknown property name
		/// throws right away instead of failing on the first write.
		/// </summary>
		public void LinkDataSource(object dataSource, string propertyName, bool autoUpdate)
		{
			LinkDataSourceAutoUpdate = autoUpdate;
			_DataSource = dataSource;
			_DataSourceProperty = _DataSource.GetType().GetProperty(propertyName);
			if (_DataSourceProperty == null)
			{
				throw new Exception(string.Format("Property {0} not found!", propertyName));
			}
		}

		private bool LinkDataSourceAutoUpdate { get; set; }
		private object _DataSource { get; set; }
		private PropertyInfo _DataSourceProperty { get; set; }

		#endregion

		#region Private Methods

		/// <summary>
		/// Returns early when a shared cache is already in use. Otherwise it walks up Parent
		/// through FrameworkElements until it reaches an additional or primary filters view and
		/// adopts that view's DataViewModel cache.
		/// </summary>
		private void GetRFDataViewModelCache()
		{
			if (IsCacheAvail && (SFLCache != _detachedCache))
			{
				return;
			}
			object current = Parent;
			while (current != null)
			{
				IReportDataViewModel dataViewModel = null;
				if (current is ReportAdditionalFiltersView)
				{
					dataViewModel = ((ReportAdditionalFiltersView)current).DataViewModel;
					// The flag keeps the undo handler from being attached more than once on
					// repeated visibility changes.
					if (!HandlingUndoEvent)
					{
						HandlingUndoEvent = true;
						((ReportAdditionalFiltersView)current).PreviewUndoChanges += OnUndoChanges;
					}
				}
				else if (current is ReportPrimaryFiltersView)
				{
					dataViewModel = ((ReportPrimaryFiltersView)current).DataViewModel;
				}
				if (dataViewModel != null)
				{
					bool? isShowInactiveItems;
					// A show-inactive value stored locally is copied only when the shared cache
					// has no entry of its own, so an existing shared value wins.
					if ((_detachedCache != null) && (dataViewModel.SFLCache != null)
						&& !dataViewModel.SFLCache.ContainsKey(DataParamKey_SFL_IsShowInactiveItems)
						&& _detachedCache.GetValue(DataParamKey_SFL_IsShowInactiveItems, out isShowInactiveItems))
					{
						dataViewModel.SFLCache[DataParamKey_SFL_IsShowInactiveItems] = isShowInactiveItems;
					}
					SFLCache = dataViewModel.SFLCache;
					// Clearing this makes the reference check fail later, so the lookup runs only
					// until a shared cache is adopted.
					_detachedCache = null;
					return;
				}
				// The walk stops at the first parent that is not a FrameworkElement.
				if (!(current is FrameworkElement))
				{
					break;
				}
				current = ((FrameworkElement)current).Parent;
			}
		}

		private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Only a hidden-to-visible change triggers the cache lookup.
			if ((bool)e.OldValue || !(bool)e.NewValue)
			{
				return;
			}
			GetRFDataViewModelCache();
		}

		/// <summary>
		/// Writes the ids from the Org_ key back to the linked property, or null when there is no
		/// cache or no such key.
		/// </summary>
		private void OnUndoChanges(object sender, RoutedEventArgs e)
		{
			if ((_DataSource != null) && (_DataSourceProperty != null))
			{
				IEnumerable<int> originalSelectedIds = null;
				if (IsCacheAvail)
				{
					SFLCache.GetValue(DataParamKey_SFL_Org_PreSelectedIds, out originalSelectedIds);
				}
				_DataSourceProperty.SetValue(_DataSource, originalSelectedIds, null);
			}
		}

		private bool HandlingUndoEvent { get; set; }

		/// <summary>
		/// Records only the first reported default and leaves any value already stored.
		/// </summary>
		public void StoreInactiveItemsDefaultChecked(bool isChecked)
		{
			if (!IsCacheAvail)
			{
				return;
			}
			if (!SFLCache.ContainsKey(DataParamKey_SFL_IsShowInactiveItems_DefaultChecked))
			{
				SFLCache[DataParamKey_SFL_IsShowInactiveItems_DefaultChecked] = isChecked;
			}
		}

		#endregion

		#region ISelectionControlWithTextBlock Members

		#region Member Navigation

		public DictionaryEx SFLCache;

		#endregion

		public Type WindowClass
		{
			get { return typeof(EntSelctionWindow); }
		}

		/// <summary>
		/// Returns null, and ignores assignments, until the template has supplied the label.
		/// </summary>
		public string DisplayText
		{
			get { return TxtLabel == null ? null : TxtLabel.Text; }
			set
			{
				if (TxtLabel == null)
				{
					return;
				}
				TxtLabel.Text = value;
			}
		}

		#endregion
	}

	#region EntitySelectionChangedEventArgs

	public class EntitySelectionChangedEventArgs : EventArgs
	{
		public EntitySelectionChangedEventArgs(SelectedEntities selection)
		{
			EntitySelection = selection;
		}

		public SelectedEntities EntitySelection { get; private set; }
	}

	#endregion

	#region Automation Peer

	public class SelectionControlAutomationPeer : UserControlAutomationPeer
	{
		/// <summary>
		/// The MyOwner cast needs the interface, so any other owner is rejected when the peer is
		/// built.
		/// </summary>
		public SelectionControlAutomationPeer(UserControl owner) : base(owner)
		{
			var isControl = owner is ISelectionControlWithTextBlock;
			if (!isControl)
			{
				throw new ArgumentOutOfRangeException();
			}
		}

		protected override string GetNameCore()
		{
			return "BaseSelectionControl";
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		/// <summary>
		/// The label's peer is appended so UI automation sees the summary text as a child of this
		/// control.
		/// </summary>
		protected override List<AutomationPeer> GetChildrenCore()
		{
			List<AutomationPeer> childrens = base.GetChildrenCore();
			if ((childrens != null) && (MyOwner.TxtLabel != null))
			{
				var auto = new AutomatableTextBlockAutomationPeer(MyOwner.TxtLabel);
				childrens.Add(auto);
			}
			return childrens;
		}

		private ISelectionControlWithTextBlock MyOwner
		{
			get { return (ISelectionControlWithTextBlock)Owner; }
		}
	}

	internal class AutomatableTextBlockAutomationPeer : TextBlockAutomationPeer
	{
		public AutomatableTextBlockAutomationPeer(TextBlock owner) : base(owner)
		{
		}

		/// <summary>
		/// Returning true places the text block in the automation tree's control view.
		/// </summary>
		protected override bool IsControlElementCore()
		{
			return true;
		}
	}

	#endregion
}
