/*
 * Ribbon filter for a price-list summary. It keeps an item selection, a sell-price combo box and
 * an include-zero-balance check box in step with the view model's FilterPropertyProvider. Setup
 * copies the provider's values into the controls, then attaches the handlers that write control
 * changes back. _notTriggerEvent is raised around updates made from code so that the change
 * handlers ignore them. Reset puts the combo on its first entry, reloads the check box from the
 * provider and clears the item control.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public partial class PriceListSummaryFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Null when no PriceListSummaryDataViewModel is attached, as with the parameterless
        /// constructor.
        /// </summary>
        private PriceListSummaryDataViewModel PLSDataViewModel => DataViewModel as PriceListSummaryDataViewModel;
        /// <summary>
        /// While true, the combo and check box handlers return at once, so values set from code are
        /// not written back to the provider.
        /// </summary>
        private bool _notTriggerEvent = false;

        public PriceListSummaryFilterRibbonView() : this(null)
        {
        }

        public PriceListSummaryFilterRibbonView(PriceListSummaryDataViewModel priceListSummaryDataViewModel) :
            base(priceListSummaryDataViewModel)
        {
            InitializeComponent();
            if (PLSDataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        private void InitialiseFilterItems()
        {
            _notTriggerEvent = true;

            itemsSelControl.PreSelectedIds = PLSDataViewModel.FilterPropertyProvider.ItemsFilters;
            // The enum's numeric value is used as the index, so the combo order must follow
            // SellPriceType. The change handler maps indexes 0, 1 and 2 back by name.
            cmbSellPriceType.SelectedIndex = (int)PLSDataViewModel.FilterPropertyProvider.SellingPriceType;
            chkIncludeZeroBalance.IsChecked = PLSDataViewModel.FilterPropertyProvider.IncludeZeroBalance;

            _notTriggerEvent = false;

            cmbSellPriceType.SelectionChanged += cmbSellPriceType_SelectionChanged;
            chkIncludeZeroBalance.Checked += chkIncludeZeroBalance_Changed;
            chkIncludeZeroBalance.Unchecked += chkIncludeZeroBalance_Changed;

            itemsSelControl.FilterParameters = PLSDataViewModel.GetItemSelectionFilterParam("OnlySoldItems");

            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
        }

        public override void OnFiltersReset()
        {
            // The handlers are attached by now, so without the flag these assignments would write
            // index 0 and the provider's own value back into the provider.
            _notTriggerEvent = true;

            cmbSellPriceType.SelectedIndex = 0;
            chkIncludeZeroBalance.IsChecked = PLSDataViewModel.FilterPropertyProvider.IncludeZeroBalance;

            _notTriggerEvent = false;

            itemsSelControl.ResetControl();
        }

        private void cmbSellPriceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent)
                return;

            if (cmbSellPriceType.SelectedValue != null)
            {
                // Index 0, and any index above 2, gives BasePrice. For example, index 1 gives
                // ComputedPrice and index 2 gives LastSellPrice.
                SellPriceType sellPriceType = SellPriceType.BasePrice;
                if (cmbSellPriceType.SelectedIndex == 0)
                {
                    sellPriceType = SellPriceType.BasePrice;
                }
                else if (cmbSellPriceType.SelectedIndex == 1)
                {
                    sellPriceType = SellPriceType.ComputedPrice;
                }
                else if (cmbSellPriceType.SelectedIndex == 2)
                {
                    sellPriceType = SellPriceType.LastSellPrice;
                }

                PLSDataViewModel.FilterPropertyProvider.SellingPriceType = sellPriceType;
            }
        }

        private void chkIncludeZeroBalance_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
                return;

            // An indeterminate (null) check state is stored as false.
            PLSDataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBalance.IsChecked.HasValue
                ? chkIncludeZeroBalance.IsChecked.Value
                : false;
        }

        private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel == null)
                return;

            PLSDataViewModel.FilterPropertyProvider.ItemsFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            if (DataViewModel == null)
                return;

            itemsSelControl.PreSelectedIds = PLSDataViewModel.FilterPropertyProvider.ItemsFilters;
        }
    }
}
