/*
 * Copies each choice made in a transaction tax codes report's filter controls straight into the
 * view model's FilterProperties. When a view model is supplied, the constructor fills a source
 * journal combo and restores the stored source journal, period 13 option, tax codes and
 * categories, then subscribes the change handlers. Each change handler stores one setting. The two
 * browse handlers re-apply the stored ids as the preselection. AccountRightBasicsNoVisibility is
 * set before InitializeComponent and is Collapsed only for the AccountRightBasics product.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Resources.Labels;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Interaction logic for TransactionTaxCodesFilterRibbonView.xaml
    /// </summary>
    public partial class TransactionTaxCodesFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Passes a null view model, which skips InitialiseFilterItems entirely.
        /// </summary>
        public TransactionTaxCodesFilterRibbonView()
            : this(null)
        {
        }

        public TransactionTaxCodesFilterRibbonView(TransactionTaxCodesDataViewModel transTaxCodesViewModel)
            : base(transTaxCodesViewModel)
        {
            AccountRightBasicsNoVisibility = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.AccountRightBasics ? Visibility.Collapsed : Visibility.Visible;
            InitializeComponent();
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        /// <summary>
        /// Null when no view model was given or when it is not a TransactionTaxCodesDataViewModel.
        /// </summary>
        public TransactionTaxCodesDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as TransactionTaxCodesDataViewModel;
            }
        }

        /// <summary>
        /// Read from the combo, so it reflects the on-screen choice rather than the stored filter
        /// value.
        /// </summary>
        public Period13Options SelectedPeriod13Option
        {
            get
            {
                return cmbFilterByTransaction.SelectedPeriod13Option;
            }
        }
        
        /// <summary>
        /// Returns the selected item's Source, or 0 when nothing is selected. Items are numbered
        /// from 0, so 0 is also the first item's Source.
        /// </summary>
        public int SelectedSourceJournal
        {
            get 
            {
                var selectedItem = cmbFilterSourceJournal.GetSelectedItem<SourceJournalFilterItem>();

                if (selectedItem != null)
                {
                    return selectedItem.Source;
                }

                return 0;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            string buttonText = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Filter_TaxCodes_Text");

            if (!string.IsNullOrEmpty(buttonText))
            {
                lblTaxCodes.Text = buttonText + ":";
            }
        }

        private void InitialiseFilterItems()
        {
            // Adds one item per integer from 0 up to FilterSourceJournal.All inclusive, with
            // Source equal to that integer. An integer that matches none of the named cases gets
            // an empty name.
            for (int i = 0; i < (int)FilterSourceJournal.All + 1; i++)
            {
                string sourceName = string.Empty;
                switch (i)
                {
                    case (int)FilterSourceJournal.General:
                        sourceName = "General";
                        break;
                    case (int)FilterSourceJournal.Sales:
                        sourceName = "Sales";
                        break;
                    case (int)FilterSourceJournal.Purchases:
                        sourceName = "Purchases";
                        break;
                    case (int)FilterSourceJournal.Disbursements:
                        sourceName = "Disbursements";
                        break;
                    case (int)FilterSourceJournal.Receipts:
                        sourceName = "Receipts";
                        break;
                    case (int)FilterSourceJournal.All:
                        sourceName = "All";
                        break;
                }

                cmbFilterSourceJournal.Items.Add(new SourceJournalFilterItem {Source = i, SourceName = sourceName });
            }

            // With no stored journal the combo falls back to All. If the stored value matches no
            // item, FirstOrDefault leaves the combo with no selection.
            var journalType = DataViewModel.FilterProperties.SourceJournal ?? (int)FilterSourceJournal.All;

            cmbFilterSourceJournal.SelectedItem = cmbFilterSourceJournal
                .GetItems<SourceJournalFilterItem>()
                .FirstOrDefault(item => item.Source == journalType);

            // Subscribed only after the initial selection is set, so restoring the stored value
            // does not raise a write back into the view model.
            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;

            
            // The period 13 option is restored before its handler is attached, for the same reason
            // as the journal combo.
            cmbFilterByTransaction.SelectedPeriod13Option = DataViewModel.FilterProperties.SelectedPeriod13Option;
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;

            // default 
            taxcodesSelControl.ResetControl();
            // Reset first so no earlier selection lingers, then preselect the stored tax code ids.
            taxcodesSelControl.PreSelectedIds = DataViewModel.FilterProperties.SelectedTaxCode;
            taxcodesSelControl.EntitySelectionBrowseButtonClicked += taxcodesSelControl_EntitySelectionBrowseButtonClicked;
            taxcodesSelControl.EntitySelectionChanged += taxcodesSelControl_EntitySelectionChanged;

            // default
            categoriesSelControl.ResetControl();
            // Categories follow the same order as tax codes: reset, preselect the stored ids, then
            // subscribe.
            categoriesSelControl.PreSelectedIds = DataViewModel.FilterProperties.SelectedCategory;
            categoriesSelControl.EntitySelectionBrowseButtonClicked += categoriesSelControl_EntitySelectionBrowseButtonClicked;
            categoriesSelControl.EntitySelectionChanged += categoriesSelControl_EntitySelectionChanged;
        }

        /// <summary>
        /// Stores the item's integer Source; a change with no added item or with an item of another
        /// type is ignored.
        /// </summary>
        private void cmbFilterSourceJournal_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            var filterComboItem = e.AddedItems[0] as SourceJournalFilterItem;

            if (filterComboItem == null)
            {
                return;
            }

            DataViewModel.FilterProperties.SourceJournal = filterComboItem.Source;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DataViewModel.FilterProperties.SelectedPeriod13Option = this.SelectedPeriod13Option;
        }

        /// <summary>
        /// The ids are stored exactly as given, including null; no empty-selection check is made.
        /// </summary>
        private void taxcodesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.FilterProperties.SelectedTaxCode = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Shows the stored tax codes as the preselection when the browse button is clicked.
        /// </summary>
        private void taxcodesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            taxcodesSelControl.PreSelectedIds = DataViewModel.FilterProperties.SelectedTaxCode;
        }

        private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            categoriesSelControl.PreSelectedIds = DataViewModel.FilterProperties.SelectedCategory;
        }

        private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.FilterProperties.SelectedCategory = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Clears both pickers after the base reset; the combos are not changed here.
        /// </summary>
        public override void OnFiltersReset()
        {
            base.OnFiltersReset();

            taxcodesSelControl.ResetControl();
            categoriesSelControl.ResetControl();
        }
    }
}
