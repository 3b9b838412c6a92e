/*
 * Fills the view-type combo with two fixed items, restores the tax-code, view-type and period 13
 * selections, and writes the user's tax-code and view-type changes back to FilterPropertyProvider.
 * Setup runs only when the constructor receives a TaxAmountVarianceDataViewModel. Handlers are
 * attached after the stored values are restored, so restoring does not write anything back. Period
 * 13 changes are not stored here; they are announced through Period13OptionChanged and read back
 * through SelectedPeriod13Option.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Pairs a variance view type with its combo label; ToString falls back to the enum name when
    /// DisplayString is null.
    /// </summary>
    public class TaxAmountVarianceViewItem
    {
        public TaxAmountVarianceViewType AmountVarianceViewType { get; set; }
        public string DisplayString { get; set; }

        public override string ToString()
        {
            return DisplayString ?? AmountVarianceViewType.ToString();
        }
    }

    /// <summary>
    /// Interaction logic for TaxAmountVarianceFilterRibbonView.xaml
    /// </summary>
    public partial class TaxAmountVarianceFilterRibbonView
    {
        /// <summary>
        /// Null when DataViewModel is not a TaxAmountVarianceDataViewModel, as with the
        /// parameterless constructor; the handlers use it without a null check.
        /// </summary>
        private TaxAmountVarianceDataViewModel TaxAmountVarianceDataViewModel
        {
            get { return DataViewModel as TaxAmountVarianceDataViewModel; }
        }

        public TaxAmountVarianceFilterRibbonView()
            : this(null)
        {
        }

        public TaxAmountVarianceFilterRibbonView(TaxAmountVarianceDataViewModel dataViewModel)
            : base(dataViewModel)
        {
            // Starts visible; OnInitialized collapses it afterwards when the product profile is
            // Basics.
            AccountRightBasicsNoVisibility = Visibility.Visible;

            InitializeComponent();

            if (TaxAmountVarianceDataViewModel != null)
            {
                InitialiseFilterItems();
            }

            // Runs even without a view model; the label keeps its XAML text when no localised text
            // is found.
            var taxCodesLabel = VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Filter_TaxCodes_Text");
            if (!string.IsNullOrEmpty(taxCodesLabel))
            {
                lblTaxCodes.Text = taxCodesLabel + ":";
            }
        }

        private void InitialiseFilterItems()
        {
            // Insertion order fixes the indices: 0 is Sales/Receipts and 1 is
            // Purchases/Disbursements, which both the restore below and OnFiltersReset rely on.
            cmbFilterByType.Items.Add(new TaxAmountVarianceViewItem
                                        {
                                            AmountVarianceViewType = TaxAmountVarianceViewType.SalesReceiptsVariance,
                                            DisplayString = "Sales/Receipts Variances"
                                        });

            cmbFilterByType.Items.Add(new TaxAmountVarianceViewItem
            {
                AmountVarianceViewType = TaxAmountVarianceViewType.PurchasesDisbursementsVariance,
                DisplayString = "Purchases/Disbursements Variances"
            });

            taxCodesSelControl.PreSelectedIds = TaxAmountVarianceDataViewModel.FilterPropertyProvider.TaxCodesFilters;

            // Any stored view type other than SalesReceiptsVariance selects index 1.
            cmbFilterByType.SelectedIndex = TaxAmountVarianceDataViewModel.FilterPropertyProvider.ViewType ==
                                                TaxAmountVarianceViewType.SalesReceiptsVariance
                                                    ? 0
                                                    : 1;

            // Restored from the "13OPTION" report parameter, not from FilterPropertyProvider.
            cmbFilterByTransaction.SelectedPeriod13Option =
                TaxAmountVarianceDataViewModel.GetReportParameter<Period13Options>("13OPTION");

            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
            cmbFilterByType.SelectionChanged += cmbFilterByType_SelectionChanged;

            taxCodesSelControl.EntitySelectionBrowseButtonClicked += taxCodesSelControl_EntitySelectionBrowseButtonClicked;
            taxCodesSelControl.EntitySelectionChanged += taxCodesSelControl_EntitySelectionChanged;

        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.Basics)
            {
                AccountRightBasicsNoVisibility = Visibility.Collapsed;
            }
        }

        public override void OnFiltersReset()
        {
            taxCodesSelControl.ResetControl();
            // The type handler is attached by now, so selecting index 0 also writes
            // SalesReceiptsVariance back to ViewType. The period 13 combo is left unchanged.
            cmbFilterByType.SelectedIndex = 0;
        }

        private void taxCodesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            TaxAmountVarianceDataViewModel.FilterPropertyProvider.TaxCodesFilters =
                args.EntitySelection.SelectedEntityIds;
        }

        private void taxCodesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Refreshes the pre-selection before browsing so the dialog opens on the currently
            // stored tax codes.
            taxCodesSelControl.PreSelectedIds = TaxAmountVarianceDataViewModel.FilterPropertyProvider.TaxCodesFilters;
        }

        public event EventHandler Period13OptionChanged;

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Period13OptionChanged != null)
            {
                Period13OptionChanged(this, new EventArgs());
            }
        }

        private void cmbFilterByType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = cmbFilterByType.GetSelectedItem<TaxAmountVarianceViewItem>();
            // Skips the update when no TaxAmountVarianceViewItem is selected, such as after the
            // selection is cleared.
            if (item == null) return;
            TaxAmountVarianceDataViewModel.FilterPropertyProvider.ViewType = item.AmountVarianceViewType;
        }

        public VALNEVIK.Huxley.API.Enums.Period13Options SelectedPeriod13Option
        {
            get
            {
                return cmbFilterByTransaction.SelectedPeriod13Option;
            }
        }
    }
}
