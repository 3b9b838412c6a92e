/*
 * Defines the abstract window that the selection control creates and configures. The control sets
 * the public fields and cache properties before calling ShowEntitySelectionDialog, and calls
 * GetSingleSelectionText to build a one-item label.
 */
#region Using Directives

using System.Windows;
using VALNEVIK.Huxley.UI.Framework.ViewModels.Controls;
using VALNEVIK.Huxley.Utilities.Collections;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
	public abstract class BaseEntitySelectionWindow : Window
	{
		public bool? IsShowInactiveItems;
		public StoreInactiveItemsDefaultCheckedDelegate StoreInactiveItemsDefaultChecked;

		/// <summary>
		/// Opens a window and returns only when the newly opened window is closed.
		/// </summary>
		public abstract SelectedEntities ShowEntitySelectionDialog();

		protected abstract string EntityName { get; }

		#region Properties

		/// <summary>
		/// These setters are public, but only derived windows can read the values, which the
		/// control assigns before showing the dialog.
		/// </summary>
		public DictionaryEx SFLCache { protected get; set; }
		public string SFLCacheKey_SortingColumnInfo { protected get; set; }

		public bool IsSelectedValueNullable = true;

		#endregion

		protected BaseEntitySelectionWindow()
		{
		}

		public abstract string GetSingleSelectionText(int? selectedId);

		public delegate void StoreInactiveItemsDefaultCheckedDelegate(bool isChecked);
	}
}
