/*
 * Hosts the supplier ledger's additional filters: three custom-list combo boxes whose selections
 * are exposed as string properties tagged with FieldMapper keys from MappingKeys.
 * CustomizableRoutine pairs each custom list index (0 to 2) with its label and combo box. It then
 * hands the three pairs to FilterViewHelper.LoadCustomLists with a count of 3.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierLedgerAdditionalFilterView.xaml
    /// </summary>
    public partial class SupplierLedgerAdditionalFilterView : CustomControlHost
    {
		public enum MappingKeys
		{
			Currency,
			CustomList1,
			CustomList2,
			CustomList3
		}

		public SupplierLedgerAdditionalFilterView()
		{
			InitializeComponent();
		}

		public override void CustomizableRoutine()
		{
			var filterHelper = new FilterViewHelper();
			var customListsToBeBound = new[]
				                           {
					                           new CustomListBind(0, this.lblCustomList1, this.cmbCustom1),
					                           new CustomListBind(1, this.lblCustomList2, this.cmbCustom2),
					                           new CustomListBind(2, this.lblCustomList3, this.cmbCustom3)
				                           };
			filterHelper.LoadCustomLists(customListsToBeBound, 3);
		}

		public override bool ValidateView(int viewIndex)
		{
			// Returns true for any viewIndex, so this view never blocks validation.
			return true;
		}

		#region Properties with FieldMapper Attributes

		[FieldMapper(MappingKeys.CustomList1)]
		public string CustomList1
		{
			// A selected item that is not a string reads as null. The same holds for CustomList2
			// and CustomList3.
			get { return this.cmbCustom1.SelectedItem as string; }
			set { this.cmbCustom1.SelectedItem = value; }
		}
		[FieldMapper(MappingKeys.CustomList2)]
		public string CustomList2
		{
			get { return this.cmbCustom2.SelectedItem as string; }
			set { this.cmbCustom2.SelectedItem = value; }
		}
		[FieldMapper(MappingKeys.CustomList3)]
		public string CustomList3
		{
			get { return this.cmbCustom3.SelectedItem as string; }
			set { this.cmbCustom3.SelectedItem = value; }
		}
		
		#endregion
		
    }
}
