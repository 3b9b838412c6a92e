/*
 * Code-behind for the supplier payments additional filter panel, which holds three custom list
 * combo boxes. Each combo is exposed as a string property with a MappingKeys key for field
 * mapping. The lists are filled in CustomizableRoutine rather than in the constructor, through
 * FilterViewHelper, which receives each label and combo pair with its index. ValidateView accepts
 * every view index.
 */
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierPaymentsAdditionalFilterView.xaml
    /// </summary>
    public partial class SupplierPaymentsAdditionalFilterView
    {
        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }
        #region Constructors

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SupplierPaymentsAdditionalFilterView()
        {
            InitializeComponent();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Handle any initialisation of custom controls only deemed relevant/visible for particular product environments
        /// Do not use filterView contructor as it is to early in its lifecycle. Instead overrride this routine
        /// </summary>
        public override void CustomizableRoutine()
        {
            var helper = new FilterViewHelper();

            // Each entry pairs a zero-based custom list index with its label and combo box; for
            // example, index 0 goes with lblCustomList1 and cmbCustom1.
            CustomListBind[] customListBind ={
                                                 new CustomListBind(0,lblCustomList1,cmbCustom1),
                                                 new CustomListBind(1,lblCustomList2,cmbCustom2),
                                                 new CustomListBind(2,lblCustomList3,cmbCustom3),
                                             };

            // The count of 3 matches the three entries in customListBind.
            helper.LoadCustomLists(customListBind, 3);
        }

        public override bool ValidateView(int viewIndex)
        {
            return true;
        }
        #endregion

        #region Properties

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // The cast with as gives null when nothing is selected or the selected item is not a
            // string.
            get { return cmbCustom1.SelectedItem as string; }
            set { cmbCustom1.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get { return cmbCustom2.SelectedItem as string; }
            set { cmbCustom2.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get { return cmbCustom3.SelectedItem as string; }
            set { cmbCustom3.SelectedItem = value; }
        }
        #endregion
    }
}
