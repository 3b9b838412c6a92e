/*
 * Hosts three custom-list combos as additional filters for the item location summary report. Each
 * combo is exposed as a string property tagged with a FieldMapper key. CustomizableRoutine pairs
 * each label and combo with a list index and hands all three pairs to FilterViewHelper, which
 * fills them in a single call.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    // No auto report view generation

    /// <summary>
    /// Interaction logic for ItemsLocationSummaryAdditionalFilterView.xaml
    /// </summary>
    public partial class ItemsLocationSummaryAdditionalFilterView : CustomControlHost
    {
        public ItemsLocationSummaryAdditionalFilterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Indexes 0, 1 and 2 decide which custom list each label and combo pair shows.
        /// </summary>
        public override void CustomizableRoutine()
        {
            var filterViewHelper = new FilterViewHelper();

            CustomListBind[] customListBinds =
                {
                    new CustomListBind(0, lblCustomList1, cmbCustom1),
                    new CustomListBind(1, lblCustomList2, cmbCustom2),
                    new CustomListBind(2, lblCustomList3, cmbCustom3)
                };

            filterViewHelper.LoadCustomLists(customListBinds, 1);
        }

        /// <summary>
        /// Accepts every view index; none of these combos is checked for validity.
        /// </summary>
        public override bool ValidateView(int viewIndex)
        {
            return true;
        }

        #region additional filter property

        /// <summary>
        /// Keys that the FieldMapper attributes below use to tie each property to its filter field.
        /// </summary>
        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            get
            {
                // The as-cast yields null when nothing is selected or when the selected item is
                // not a string. The other two properties behave the same way.
                return cmbCustom1.SelectedItem as string;
            }

            set
            {
                cmbCustom1.SelectedItem = value;
            }
        }
        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get
            {
                return cmbCustom2.SelectedItem as string;
            }

            set
            {
                cmbCustom2.SelectedItem = value;
            }
        }
        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get
            {
                return cmbCustom3.SelectedItem as string;
            }

            set
            {
                cmbCustom3.SelectedItem = value;
            }
        }
        #endregion
    }
}
