/*
 * Filter ribbon for activity sale reports that ties an activity selection control, a sale status
 * combo and a print-card-totals checkbox to the report's filter and data view properties. The
 * constructor sets the currency panel's visibility. InitialiseFilterItems then seeds the controls
 * from the data view model before attaching their handlers, and the Loaded handler later applies
 * the stored "STATUS" parameter. A shared _notTriggerEvent flag stops SaleStatusChanged and the
 * checkbox write-back from firing while controls are set in code. The sale status is not stored
 * here; listeners to SaleStatusChanged read it through SelectedStatus.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{

    /// <summary>
    /// Summary filter view to be used for Activity Sale Summary and Detail reports
    /// </summary>
    public partial class ActivitySaleFilterRibbonView : ReportPrimaryFiltersView, ISalePrimaryFiltersRibbonView
    {

        /// <summary>
        /// Set to true around programmatic control updates so that the status and checkbox handlers
        /// ignore the change events those updates raise.
        /// </summary>
        private bool _notTriggerEvent;
        /// <summary>
        /// Passes a null view model, so the null checks in InitialiseFilterItems skip seeding from
        /// stored filters.
        /// </summary>
        public ActivitySaleFilterRibbonView() : this(null)
        {
        }

        public ActivitySaleFilterRibbonView(IReportDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            InitializeComponent();

            // Detail reports always hide the currency border and panel, whatever the
            // multi-currency setting. Every other view model shows them only when UseMultiCurrency
            // is on.
            if (saleViewModel is ActivitySaleDetailDataViewModel)
            {
                bdrCurrency.Visibility = Visibility.Collapsed;
                pnlCurrency.Visibility = Visibility.Collapsed;
            }
            else
            {
                bdrCurrency.Visibility = DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
                pnlCurrency.Visibility = DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            }

            // The status combo is not seeded here; it is set in OnFiltersViewLoaded once the view
            // has loaded.
            InitialiseFilterItems();
            Loaded += OnFiltersViewLoaded;
        }

        /// <summary>
        /// Null when the report's filter properties do not implement IActivitySaleFilterProperties,
        /// so the handlers check it before use.
        /// </summary>
        public IActivitySaleFilterProperties FilterProperties
        {
            get { return DataViewModel.ReportFilterProperties as IActivitySaleFilterProperties; }
        }

        public IReportDataViewProperties DataViewProperties
        {
            get { return DataViewModel == null ? null : DataViewModel.ReportDataViewProperties; }
        }

        /// <summary>
        /// Read by subscribers of SaleStatusChanged, because this view never writes the status into
        /// FilterProperties.
        /// </summary>
        public SaleReportStatus SelectedStatus
        {
            get { return cmbFilterBySaleStatus.SelectedValue; }
        }

        public event System.EventHandler SaleStatusChanged;

        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            // The flag keeps the assignment of the stored STATUS parameter from raising
            // SaleStatusChanged.
            _notTriggerEvent = true;
            cmbFilterBySaleStatus.SelectedValue = DataViewModel.GetReportParameter<SaleReportStatus>("STATUS");
            _notTriggerEvent = false;
        }

        private void InitialiseFilterItems()
        {
            // The print checkbox appears only when the data view properties are the detail type;
            // for every other type, and when there is no view model, it is collapsed.
            chkPrint.Visibility = DataViewProperties is ActivitySaleDetailDataViewProperties ? Visibility.Visible : Visibility.Collapsed;

            _notTriggerEvent = true;
            if (DataViewModel != null && FilterProperties != null)
            {
                activitiesSelControl.PreSelectedIds = FilterProperties.ActivityFilters;
            }
            if (DataViewModel != null && DataViewProperties != null && DataViewProperties is ActivitySaleDetailDataViewProperties)
            {
                chkPrint.IsChecked = ((DataViewProperties as ActivitySaleDetailDataViewProperties)).PrintCardTotals;
            }
            _notTriggerEvent = false;

            // Handlers are attached only after the seeding above, so the initial values are not
            // written back as user changes.
            activitiesSelControl.EntitySelectionBrowseButtonClicked += activitiesSelControl_EntitySelectionBrowseButtonClicked;
            activitiesSelControl.EntitySelectionChanged += activitiesSelControl_EntitySelectionChanged;

            cmbFilterBySaleStatus.SelectionChanged += cmbFilterBySaleStatus_SelectionChanged;

            chkPrint.Checked += chkPrint_Changed;
            chkPrint.Unchecked += chkPrint_Changed;
        }

        private void cmbFilterBySaleStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            if (SaleStatusChanged != null)
            {
                SaleStatusChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Replaces the stored activity ids with the control's whole current selection.
        /// </summary>
        private void activitiesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel == null || FilterProperties == null)
            {
                return;
            }

            FilterProperties.ActivityFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Refreshes the pre-selected ids just before browsing, so the browse list opens on the ids
        /// currently stored rather than the ones set at construction.
        /// </summary>
        private void activitiesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel == null || FilterProperties == null)
            {
                return;
            }

            activitiesSelControl.PreSelectedIds = FilterProperties.ActivityFilters;
        }

        private void chkPrint_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            if (DataViewModel == null || (DataViewProperties != null && DataViewProperties is ActivitySaleDetailDataViewProperties))
            {
                // An indeterminate (null) check state counts as true.
                var printCardTotal = chkPrint.IsChecked.HasValue ? chkPrint.IsChecked.Value : true;
                (DataViewProperties as ActivitySaleDetailDataViewProperties).PrintCardTotals = printCardTotal;
            }
        }

        /// <summary>
        /// Clears the activities and sets the status to All. The flag is not set, so
        /// SaleStatusChanged fires. The checkbox takes the stored PrintCardTotals value again
        /// instead of being cleared.
        /// </summary>
        public override void OnFiltersReset()
        {
            activitiesSelControl.ResetControl();
            cmbFilterBySaleStatus.SelectedValue = SaleReportStatus.All;
            if (DataViewModel == null || DataViewProperties != null)
            {
                if (DataViewProperties is ActivitySaleDetailDataViewProperties)
                {
                    chkPrint.IsChecked = (DataViewProperties as ActivitySaleDetailDataViewProperties).PrintCardTotals;
                }
            }
        }

        public override bool HasFilters
        {
            get
            {
                // Returns true if any filter differs from its default: a status other than All, a
                // checked print box on a detail report, or at least one activity id. For example,
                // status All, print unchecked and an empty ActivityFilters give false.
                if (cmbFilterBySaleStatus.SelectedValue != SaleReportStatus.All)
                {
                    return true;
                }
                if (DataViewProperties != null && DataViewProperties is ActivitySaleDetailDataViewProperties)
                {
                    if ((chkPrint.IsChecked.GetValueOrDefault()))
                    {
                        return true;
                    }
                }
                return FilterProperties != null && FilterProperties.ActivityFilters != null
                    && FilterProperties.ActivityFilters.Count() > 0;
            }
        }
    }
}
