/*
 * Binds the GST adjustment report's primary filter controls to the CustomFilterProperties of an
 * IGstBaseDataViewModel. The constructor sets up display text. InitialiseFilterItems runs only
 * when a view model of that type is present; it seeds each control from the properties and
 * attaches handlers that write each change back. Card type and card filters are wired only when
 * IsBizBasicOrBelow is false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    public partial class GstAdjustmentFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Cached result for IsBizBasicOrBelow; null until the property is first read.
        /// </summary>
        private bool? _isBizBasicOrBelow;

        public GstAdjustmentFilterRibbonView() : this(null)
        {
        }

        public GstAdjustmentFilterRibbonView(IReportDataViewModel dvm) : base(dvm)
        {
            // Assigned before InitializeComponent, so it already holds its value while the XAML
            // loads; Collapsed only when the product code is exactly AccountRight.
            AccountRightBasicsNoVisibility = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.AccountRight ? Visibility.Collapsed : Visibility.Visible;

            InitializeComponent();
            var taxCode = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Filter_TaxCodes_Text");
            if (!string.IsNullOrEmpty(taxCode))
                txtTaxCode.Text = taxCode;

            // The parameterless constructor passes null, and a view model that is not an
            // IGstBaseDataViewModel also reads as null here; either way no control is seeded and
            // no handler is attached.
            if (DataViewModel != null)
                InitialiseFilterItems();
        }

        private IGstBaseDataViewModel DataViewModel
        {
            get { return base.DataViewModel as IGstBaseDataViewModel; }
        }

        private bool IsBizBasicOrBelow
        {
            get
            {
                // Compares the underlying enum numbers, so every product code whose value is at or
                // below AccountRight counts; the answer is fixed for the life of the view.
                if (!_isBizBasicOrBelow.HasValue)
                    _isBizBasicOrBelow = (int)RFDataViewModelFactory.ProductProfile.ProductCode <= (int)ProductCode.AccountRight;
                return _isBizBasicOrBelow.Value;
            }
        }

        private void InitialiseFilterItems()
        {
            //TAX CODE FILTER
            sflTaxCodes.FilterParameters = new RFDataParameterCollection
            {
                {"EXCLUDETAX", new object[] {TaxCodeType.TaxCode}}
            };
            sflTaxCodes.PreSelectedIds = DataViewModel.CustomFilterProperties.TaxCodeFilters;
            sflTaxCodes.EntitySelectionBrowseButtonClicked += sflTaxCodes_EntitySelectionBrowseButtonClicked;
            sflTaxCodes.EntitySelectionChanged += sflTaxCodes_EntitySelectionChanged;

            //TRANSACTION PERIOD 13
            cmbFilterByTransaction.SelectedPeriod13Option = DataViewModel.CustomFilterProperties.P13;
            // Attached after the stored P13 option is applied, so seeding the combo does not write
            // back through this handler.
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;

            // At or below that level the card type and card controls get no handlers and no
            // pre-selection, so they never change CardFilters.
            if (!IsBizBasicOrBelow)
            {
                //CARD TYPE
                cmbCardType.SelectionChanged += cmbCardType_SelectionChanged;

                //CARD FILTER
                sflCards.PreSelectedIds = DataViewModel.CustomFilterProperties.CardFilters;
                sflCards.EntitySelectionBrowseButtonClicked += sflCards_EntitySelectionBrowseButtonClicked;
                sflCards.EntitySelectionChanged += sflCards_EntitySelectionChanged;
            }

            //INCLUDE ZERO BALANCE CARDS
            selIncZeroBal.IsChecked = DataViewModel.CustomFilterProperties.IncludeZeroBalances;
            selIncZeroBal.Click += selIncZeroBal_Click;
        }

        //tax code
        private void sflTaxCodes_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Re-read at click time so the dialog opens with the currently stored tax code
            // selection.
            sflTaxCodes.PreSelectedIds = DataViewModel.CustomFilterProperties.TaxCodeFilters;
        }

        private void sflTaxCodes_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.CustomFilterProperties.TaxCodeFilters = args.EntitySelection.SelectedEntityIds;
        }

        //transaction 13
        private void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DataViewModel.CustomFilterProperties.P13 = cmbFilterByTransaction.SelectedPeriod13Option;
        }

        //Include zero balance cards
        private void selIncZeroBal_Click(object sender, RoutedEventArgs e)
        {
            DataViewModel.CustomFilterProperties.IncludeZeroBalances = selIncZeroBal.IsChecked.GetValueOrDefault(false);
        }

        //CARD TYPE FILTER
        private void cmbCardType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The shared GstHelper receives the properties and both card controls when the card
            // type changes.
            GstHelper.Instance.CardType_SelectionChanged(this, DataViewModel.CustomFilterProperties, cmbCardType, sflCards);
        }

        //CARD FILTERS
        private void sflCards_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Selecting cards in the Card List on the report screen will pre-select those cards when you "Browse..." from the dialog
            sflCards.FilterParameters = new RFDataParameterCollection {{"GstFilter", DataViewModel.CustomFilterProperties.GstFilter}};
            // Both the GstFilter parameter and the pre-selection are taken from the properties at
            // click time.
            sflCards.PreSelectedIds = DataViewModel.CustomFilterProperties.CardFilters;
        }

        private void sflCards_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.CustomFilterProperties.CardFilters = args.EntitySelection.SelectedEntityIds;
        }

        public override void OnFiltersReset()
        {
            sflTaxCodes.ResetControl();            
            cmbCardType.ChangeSelectionWithEventSupression(null);
            sflCards.ResetControl();
            // The checkbox is set back from the stored IncludeZeroBalances value rather than to a
            // fixed state; setting IsChecked in code does not raise Click, so selIncZeroBal_Click
            // does not run.
            selIncZeroBal.IsChecked = DataViewModel.CustomFilterProperties.IncludeZeroBalances;
        }
    }
}
