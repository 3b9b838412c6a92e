using System;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Interaction logic for GstFilterRibbonView.xaml
    /// </summary>
    public partial class GstFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Set while filter controls are being filled in code, so the selection handlers that check
        /// it do not write those assigned values back into the filter settings.
        /// </summary>
        private bool _notTriggerEvent;

        public IGstBaseDataViewModel GSTDataViewModel
        {
            get { return DataViewModel as IGstBaseDataViewModel; }
        }

        #region Constructors
        /// <summary>
        /// Passes a null view model to the base, so GSTDataViewModel is null and initialisation
        /// is skipped.
        /// </summary>
        public GstFilterRibbonView() : this(null)
        {
        }

        public GstFilterRibbonView(IReportDataViewModel dvm)
            : base(dvm)
        {
            InitializeComponent();

            txtTaxCode.Content =
                string.Format("{0}:",
                              VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Filter_TaxCodes_Text"));
            if (GSTDataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }
        #endregion

        /// <summary>
        /// Initializes the filter items.
        /// </summary>
        private void InitialiseFilterItems()
        {
            // Only the transaction and card type handlers check this flag; the tax code, card list
            // and zero balance handlers still run while it is set.
            _notTriggerEvent = true;

            // GST Tax Codes
            var taxCodeParameters = new RFDataParameterCollection();
            // Accrual reports exclude only ExcludeTax codes, while cash reports also exclude
            // InputTaxed; any other view model gets an empty parameter collection.
            if (DataViewModel is GstSummaryAccrualDataViewModel || DataViewModel is GstDetailAccrualDataViewModel)
            {
                taxCodeParameters.Add("EXCLUDETAX", TaxCodeType.ExcludeTax);
            }
            else if (DataViewModel is GstSummaryCashDataViewModel || DataViewModel is GstDetailCashDataViewModel)
            {
                taxCodeParameters.Add("EXCLUDETAX", new object[] { TaxCodeType.ExcludeTax, TaxCodeType.InputTaxed });
            }
            sflTaxCodes.FilterParameters = taxCodeParameters;
            sflTaxCodes.PreSelectedIds = GSTDataViewModel.CustomFilterProperties.TaxCodeFilters; 
            sflTaxCodes.EntitySelectionBrowseButtonClicked += sflTaxCodes_EntitySelectionBrowseButtonClicked;
            sflTaxCodes.EntitySelectionChanged += sflTaxCodes_EntitySelectionChanged;

            // Transactions
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;

            // Card Type
            cmbCardType.SelectionChanged += cmbCardType_SelectionChanged;

            // GST custom card list
            sflCards.PreSelectedIds = GSTDataViewModel.CustomFilterProperties.CardFilters;
            sflCards.EntitySelectionBrowseButtonClicked += sflCards_EntitySelectionBrowseButtonClicked;
            sflCards.EntitySelectionChanged += sflCards_EntitySelectionChanged;

            // To Include zero balance transactions or not
            selIncZeroBal.IsChecked = GSTDataViewModel.CustomFilterProperties.IncludeZeroBalances;
            // Click fires only on user action, so setting IsChecked in code never writes back to
            // the filter settings.
            selIncZeroBal.Click += selIncZeroBal_Click;

            // Assign values in the filter
            cmbFilterByTransaction.SelectedPeriod13Option = GSTDataViewModel.CustomFilterProperties.P13;
            // The card type handler is skipped here by the flag, so the helper is called directly
            // when a saved card type exists to set up the card list for it.
            cmbCardType.SelectedValue = GSTDataViewModel.CustomFilterProperties.SelectedCardType;
            if (cmbCardType.SelectedValue != null)
            {
                GstHelper.Instance.CardType_SelectionChanged(this, GSTDataViewModel.CustomFilterProperties, cmbCardType, sflCards);
            }

            // Set again after the helper runs, so the saved cards remain the pre-selection
            // whatever the helper did to the card list.
            sflCards.PreSelectedIds = GSTDataViewModel.CustomFilterProperties.CardFilters;

            _notTriggerEvent = false;
        }

        /// <summary>
        /// Handles the EntitySelectionBrowseButtonClick event of the sflTaxCodes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void sflTaxCodes_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // when user clicks on "..." button, sets the pre-selected ids
            sflTaxCodes.PreSelectedIds = GSTDataViewModel.CustomFilterProperties.TaxCodeFilters;
        }

        /// <summary>
        /// Handles the EntitySelectionChanged event of the TaxCodes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.EntitySelectionChangedEventArgs"/> instance containing the event data.</param>
        private void sflTaxCodes_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            GSTDataViewModel.CustomFilterProperties.TaxCodeFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent == true)
                return;

            GSTDataViewModel.CustomFilterProperties.P13 = cmbFilterByTransaction.SelectedPeriod13Option;
        }

        private void cmbCardType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent == true)
                return;

            GstHelper.Instance.CardType_SelectionChanged(this, GSTDataViewModel.CustomFilterProperties, cmbCardType, sflCards);
        }

        /// <summary>
        /// The GstFilter parameter is rebuilt on every browse click so the card list reflects the
        /// GstFilter value current at that moment.
        /// </summary>
        void sflCards_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // when user clicks on "..." button, sets the pre-selected ids

            sflCards.FilterParameters = new RFDataParameterCollection
                    {
                        {"GstFilter", GSTDataViewModel.CustomFilterProperties.GstFilter},
                    };

            sflCards.PreSelectedIds = GSTDataViewModel.CustomFilterProperties.CardFilters;
        }

        private void sflCards_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            GSTDataViewModel.CustomFilterProperties.CardFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void selIncZeroBal_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            GSTDataViewModel.CustomFilterProperties.IncludeZeroBalances = selIncZeroBal.IsChecked.GetValueOrDefault(false);
        }

        public override void OnFiltersReset()
        {
            // Clearing the card type here does not reach the card type handler, so CardFilters and
            // SelectedCardType in the settings are not changed by this assignment.
            _notTriggerEvent = true;
            sflTaxCodes.ResetControl();

            // Card Type
            cmbCardType.SelectedValue = null;

            // GST custom card list
            sflCards.ResetControl();

            // To Include zero balance transactions or not
            selIncZeroBal.IsChecked = GSTDataViewModel.CustomFilterProperties.IncludeZeroBalances;

            _notTriggerEvent = false;
        }
    }
}
