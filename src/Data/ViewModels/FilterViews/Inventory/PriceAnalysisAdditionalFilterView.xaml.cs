/*
 * Hosts the additional price-analysis filters: two tax-treatment radio pairs on the display tab
 * and three custom-list combo boxes on the custom-list tab. The five FieldMapper-tagged properties
 * read and write control state directly, and each is tagged with one MappingKeys value.
 * LoadCustomLists fills the three combos and runs through CustomizableRoutine. A shared focus
 * handler keeps focus in a combo whose typed text matches no item, and ValidateView clears any
 * such text when the custom-list tab is validated.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for PriceAnalysisAdditionalFilterView.xaml
    /// </summary>
    public partial class PriceAnalysisAdditionalFilterView : CustomControlHost
    {
        #region factorymethods
        /// <summary>
        /// Keys for the FieldMapper attributes below; each value tags exactly one of the five
        /// mapped properties.
        /// </summary>
        public enum MappingKeys
        {
            CostBasisTax,
            CurrentPriceTax,

            CustomList1,
            CustomList2,
            CustomList3
        }
        #endregion

        public PriceAnalysisAdditionalFilterView()
        {
            InitializeComponent();

            // All three combos share one static handler, which finds the combo through the sender.
            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
        }

        /// <summary>
        /// Override of the host's hook; its only work here is filling the custom-list combos.
        /// </summary>
        public override void CustomizableRoutine()
        {
            LoadCustomLists();
        }
        #region Member

        #region IAdditionalFilterView Members
        /// <summary>
        /// Maps the viewIndex given to ValidateView onto a tab; Unknown and any number other than 0
        /// or 1 fall to the default branch.
        /// </summary>
        private enum Tabs
        {
            Unknown = -1,
            Display = 0,
            CustomList = 1
        }
        /// <summary>
        /// Tab 0 always passes and tab 1 passes after the cleanup below. Anything else, such as -1
        /// or 5, returns false.
        /// </summary>
        public override bool ValidateView(int viewIndex)
        {
            switch ((Tabs)viewIndex)
            {
                case Tabs.Display:
                    return true;

                case Tabs.CustomList:
                    // Typed text that matches no list item leaves SelectedItem null. For example,
                    // "abc" with no such item is wiped, so the tab still passes with an empty box.
                    if (!String.IsNullOrEmpty(cmbCustom1.Text) && (cmbCustom1.SelectedItem == null))
                    {
                        cmbCustom1.Text = string.Empty;
                    }

                    if (!String.IsNullOrEmpty(cmbCustom2.Text) && (cmbCustom2.SelectedItem == null))
                    {
                        cmbCustom2.Text = string.Empty;
                    }

                    if (!String.IsNullOrEmpty(cmbCustom3.Text) && (cmbCustom3.SelectedItem == null))
                    {
                        cmbCustom3.Text = string.Empty;
                    }

                    return true;

                default:
                    return false;
            }
        }
        #endregion

        #region FieldMapperAttribute
        [FieldMapper(MappingKeys.CostBasisTax)]
        public PriceCostBasisTax CostBasisTax
        {
            get
            {
                // A null IsChecked counts as unchecked, so the getter gives TaxExclusive unless
                // the inclusive radio is definitely checked.
                return rdCostBasisTaxIncl.IsChecked.HasValue && rdCostBasisTaxIncl.IsChecked.Value ? PriceCostBasisTax.TaxInclusive : PriceCostBasisTax.TaxExclusive;
            }

            set
            {
                // Only TaxInclusive changes the radios; for any other value the setter leaves them
                // as they are.
                if (value == PriceCostBasisTax.TaxInclusive)
                {
                    rdCostBasisTaxIncl.IsChecked = true;
                    rdCostBasisTaxExcl.IsChecked = false;
                }
            }
        }

        [FieldMapper(MappingKeys.CurrentPriceTax)]
        public PriceCurrentPriceTax CurrentPriceTax
        {
            get
            {
                return rdCurrentPriceTaxIncl.IsChecked.HasValue && rdCurrentPriceTaxIncl.IsChecked.Value ? PriceCurrentPriceTax.TaxInclusive : PriceCurrentPriceTax.TaxExclusive;
            }

            set
            {
                if (value == PriceCurrentPriceTax.TaxInclusive)
                {
                    rdCurrentPriceTaxIncl.IsChecked = true;
                    rdCurrentPriceTaxExcl.IsChecked = false;
                }
            }
        }

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // The as cast gives null when nothing is selected or the selection is not a string.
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

        #endregion

        #region LoadCustomLists

        private void LoadCustomLists()
        {
            var filterViewHelper = new FilterViewHelper();

            // Each bind pairs a combo with its index (0 to 2) and its card control, and
            // FilterViewHelper receives all three together with the final argument 1.
            filterViewHelper.LoadCustomLists(new CustomListBind[]
            {
                new CustomListBind(0, CardCustomList1, cmbCustom1),
                new CustomListBind(1, CardCustomList2, cmbCustom2),
                new CustomListBind(2, CardCustomList3, cmbCustom3),
            }, 1);
        }
        #endregion

        #region Component Event Handler
        private static void customList_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var cmbCustom = sender as RFRibbonComboBox;
            if (cmbCustom != null)
            {
                // In WPF, marking PreviewLostKeyboardFocus handled cancels the focus change. Focus
                // therefore stays in a combo whose text matches no item, and the view model is not
                // updated.
                if (!String.IsNullOrEmpty(cmbCustom.Text) && (cmbCustom.SelectedItem == null))
                {
                    e.Handled = true; //don't update the ViewModel
                    cmbCustom.SelectText();
                }
            }
        }
        #endregion
    }
}
