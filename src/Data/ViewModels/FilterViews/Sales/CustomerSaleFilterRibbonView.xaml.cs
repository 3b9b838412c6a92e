/*
 * Provides the ribbon filter panel for the customer sale report. It copies card, currency and
 * originating-currency choices into the view model's filter properties and the print-item-totals
 * choice into its data-view properties. It raises SaleStatusChanged when the user changes the sale
 * status. While presets load, _notTriggerEvent is set so that guarded handlers ignore programmatic
 * changes; the status is set later, on Loaded, under the same guard. The originating-currency and
 * print-totals checkboxes exclude each other through their handlers.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using RFDataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    public partial class CustomerSaleFilterRibbonView : ReportPrimaryFiltersView, ISalePrimaryFiltersRibbonView
    {
        private ICustomerSaleFilterProperties FilterProperties
        {
            // Has no null check on DataViewModel, so callers test DataViewModel first. Gives null
            // when the filter properties are not ICustomerSaleFilterProperties.
            get { return DataViewModel.ReportFilterProperties as ICustomerSaleFilterProperties; }
        }

        private CustomerSaleDetailDataViewProperties DataViewProperties
        {
            // Null when there is no view model or it holds another kind of data-view properties;
            // the print checkbox is then collapsed.
            get { return DataViewModel?.ReportDataViewProperties as CustomerSaleDetailDataViewProperties; }
        }

        public SaleReportStatus SelectedStatus
        {
            get { return cmbFilterBySaleStatus.SelectedValue; }
        }

        /// <summary>
        /// While true, the originating-currency, sale-status and print handlers return at once. The
        /// card and currency selection handlers do not check it.
        /// </summary>
        private bool _notTriggerEvent = false; // don't add into initialisation loose event queue

        public event EventHandler SaleStatusChanged;

        #region Constructor

        public CustomerSaleFilterRibbonView()
            : this(null)
        {
           
        }

        public CustomerSaleFilterRibbonView(IReportDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            // Must run before InitialiseFilterItems, because that method uses the named controls
            // this call creates.
            InitializeComponent();

            InitialiseFilterItems();

            Loaded += OnFiltersViewLoaded;
        }

        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            this._notTriggerEvent = true;
            // Raising the guard keeps this programmatic set from firing SaleStatusChanged.
            cmbFilterBySaleStatus.SelectedValue = DataViewModel.GetReportParameter<SaleReportStatus>("STATUS");
            this._notTriggerEvent = false;
        }
        #endregion
        
        private void InitialiseFilterItems()
        {
            // The currency checkbox, label and selector are shown only when multicurrency is
            // enabled.
            var visibility = RFDataModelsService.RFDataViewModelFactory.IsMulticurrencyEnabled ? Visibility.Visible : Visibility.Collapsed;
            chkShowOriginatingCurrency.Visibility = visibility;
            txtCurrencies.Visibility = visibility;
            currenciesSelControl.Visibility = visibility;
            chkPrint.Visibility = DataViewProperties != null ? Visibility.Visible : Visibility.Collapsed;
            // IsChecked becomes null when there are no data-view properties.
            chkPrint.IsChecked = DataViewProperties?.PrintItemTotals;

            this._notTriggerEvent = true;
            // The currency selection handlers are attached only inside this block, so currency
            // changes reach FilterProperties only when it existed at construction.
            if (DataViewModel != null && FilterProperties != null)
            {
                cardsSelControl.PreSelectedIds = FilterProperties.CardFilters;
                cardsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVECARDS", true));
                currenciesSelControl.PreSelectedIds = FilterProperties.CurrencyFilters;
                currenciesSelControl.EntitySelectionBrowseButtonClicked += currenciesSelControl_EntitySelectionBrowseButtonClicked;
                currenciesSelControl.EntitySelectionChanged += currenciesSelControl_EntitySelectionChanged;
                chkShowOriginatingCurrency.IsChecked = FilterProperties.IsUsingOriginalCurrency;
            }
            this._notTriggerEvent = false;
            // The card handlers are always attached because they check DataViewModel and
            // FilterProperties themselves.
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;

            cmbFilterBySaleStatus.SelectionChanged += cmbFilterBySaleStatus_SelectionChanged;

            // The handlers are attached after the presets are assigned, so those first assignments
            // are not written back.
            chkPrint.Checked += chkPrint_Changed;
            chkPrint.Unchecked += chkPrint_Changed;
            chkShowOriginatingCurrency.Checked += chkOriginatingCurrency_Changed;
            chkShowOriginatingCurrency.Unchecked += chkOriginatingCurrency_Changed;
            
        }

        private void chkOriginatingCurrency_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }
            if (DataViewModel == null || FilterProperties == null)
            {
                return;
            }
            // An indeterminate state counts as false. Example: checking originating currency while
            // print totals is on unchecks chkPrint. That fires chkPrint_Changed, which stores
            // PrintItemTotals = false and leaves this checkbox checked.
            FilterProperties.IsUsingOriginalCurrency = chkShowOriginatingCurrency.IsChecked.GetValueOrDefault();
            // must be hide monetary values when show originating currency
            chkPrint.IsChecked = FilterProperties.IsUsingOriginalCurrency ? false : chkPrint.IsChecked;
        }

        private void cmbFilterBySaleStatus_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }
            // Reached only for user changes, because programmatic sets in OnFiltersViewLoaded are
            // guarded.
            if (SaleStatusChanged != null)
            {
                SaleStatusChanged(this, new EventArgs());
            }
        }

        private void currenciesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                this.FilterProperties.CurrencyFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void currenciesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                // Reloads the stored ids so that browsing starts from the selection already held
                // in the filter properties.
                currenciesSelControl.PreSelectedIds = this.FilterProperties.CurrencyFilters;
            }
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel == null || FilterProperties == null)
            {
                return;
            }
            
            this.FilterProperties.CardFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel == null || FilterProperties == null)
            {
                return;
            }
            // Refreshes the selector's starting ids from the stored card filters before browsing.
            cardsSelControl.PreSelectedIds = this.FilterProperties.CardFilters;
        }
        
        private void chkPrint_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }
            if (DataViewModel != null && DataViewProperties != null)
            {
                // A null IsChecked is treated as true. Example: checking print totals while
                // originating currency is on unchecks that box. Its handler then stores
                // IsUsingOriginalCurrency = false and leaves chkPrint as it is.
                var isPrintItemTotals = chkPrint.IsChecked.GetValueOrDefault(true);
                DataViewProperties.PrintItemTotals = isPrintItemTotals;
                // must be to uncheck the originating currency when showing monetary amounts
                chkShowOriginatingCurrency.IsChecked = isPrintItemTotals ? false : chkShowOriginatingCurrency.IsChecked;
            }
        }
        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();

            // The guard is down here, so this fires SaleStatusChanged whenever the status was not
            // already All.
            cmbFilterBySaleStatus.SelectedValue = SaleReportStatus.All;

            chkPrint.IsChecked = DataViewProperties?.PrintItemTotals;
            if (RFDataModelsService.RFDataViewModelFactory.IsMulticurrencyEnabled)
            {
                // FilterProperties is dereferenced only on this multicurrency path.
                chkShowOriginatingCurrency.IsChecked = FilterProperties.IsUsingOriginalCurrency;
                currenciesSelControl.ResetControl();
            }
        }

        public override bool HasFilters
        {
            // Only the sale status counts here; card and currency selections do not affect the
            // result.
            get { return cmbFilterBySaleStatus.SelectedValue != SaleReportStatus.All; }
        }
    }
}
