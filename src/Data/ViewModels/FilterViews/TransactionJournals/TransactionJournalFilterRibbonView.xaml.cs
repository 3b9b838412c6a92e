/*
 * Filter ribbon for transaction journal reports with a source journal combo and a period-13 option
 * combo, both mirrored into DataViewModel.FilterProperties. The constructor seeds the combos only
 * when a view model is present, then subscribes their handlers so the initial selections are not
 * written back. For the Standard product code, the stored source journal type is mapped to a combo
 * index through a switch; other products use the stored value directly as the index. The selection
 * handlers store the chosen item's Source value and period option, and OnFiltersReset puts the
 * period back to a date range.
 */
using System.Windows.Controls;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TransactionJournals
{
    /// <summary>
    /// Interaction logic for TransactionJournalFilterRibbonView.xaml
    /// </summary>
    public partial class TransactionJournalFilterRibbonView : ReportPrimaryFiltersView
    {
        public TransactionJournalFilterRibbonView() : this(null)
        {
        }

        public TransactionJournalFilterRibbonView(TransactionJournalDataViewModel transactionJournalDataViewModel)
            : base(transactionJournalDataViewModel)
        {
            InitializeComponent();
            if (DataViewModel != null)
                InitialiseFilterItems(transactionJournalDataViewModel.InitialSource);
        }

        /// <summary>
        /// Narrows the base view model. It is null for any other type, which makes the constructor
        /// skip seeding.
        /// </summary>
        public TransactionJournalDataViewModel DataViewModel
        {
            get { return base.DataViewModel as TransactionJournalDataViewModel; }
        }

        public Period13Options SelectedPeriod13Option => this.cmbFilterByTransaction.SelectedPeriod13Option;

        /// <summary>
        /// Returns -1 when no item is selected or the selected item is not a
        /// SourceJournalFilterItem.
        /// </summary>
        public int SelectedSourceJournal
        {
            get
            {
                var filterItem = this.cmbFilterSourceJournal.GetSelectedItem<SourceJournalFilterItem>();
                return filterItem == null ? -1 : filterItem.Source;
            }
        }

        /// <summary>
        /// With no stored source the combo gets index 0. Under Standard, All maps to 0, Sales to 1,
        /// Purchases to 2, CashReceipts to 3 and CashPayments to 4. Any other stored value also
        /// leaves index 0. For example, a stored Purchases value selects index 2.
        /// </summary>
        private void InitialiseFilterItems(int source)
        {
            var initialFilterSource = 0;
            if (this.DataViewModel.FilterProperties.SourceJournal.HasValue)
            {
                if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.Standard) // AE only do this mapping
                {
                    switch (DataViewModel.FilterProperties.SourceJournal.Value)
                    {
                        case (int)SourceJournalType.All:
                            initialFilterSource = 0;
                            break;
                        case (int)SourceJournalType.Sales:
                            initialFilterSource = 1;
                            break;
                        case (int)SourceJournalType.Purchases:
                            initialFilterSource = 2;
                            break;
                        case (int)SourceJournalType.CashReceipts:
                            initialFilterSource = 3;
                            break;
                        case (int)SourceJournalType.CashPayments:
                            initialFilterSource = 4;
                            break;

                    }

                }
                else
                {
                    initialFilterSource = DataViewModel.FilterProperties.SourceJournal.Value;
                }
            }
            this.cmbFilterSourceJournal.SelectedIndex = initialFilterSource;

            this.cmbFilterByTransaction.SelectedPeriod13Option = DataViewModel.FilterProperties.SelectedPeriod13Option;

            // Subscribed after both combos are set, so the initial selections do not write back
            // into FilterProperties.
            this.cmbFilterSourceJournal.SelectionChanged += this.cmbFilterSourceJournal_SelectionChanged;
            this.cmbFilterByTransaction.SelectionChanged += this.cmbFilterByTransaction_SelectionChanged;
        }

        /// <summary>
        /// Resets the period to DateRange. The source combo index is set straight from the stored
        /// value without the Standard mapping, and it is left as it is when no value is stored.
        /// </summary>
        public override void OnFiltersReset()
        {
            this.cmbFilterByTransaction.SelectedPeriod13Option = Period13Options.DateRange;

            if (DataViewModel.FilterProperties.SourceJournal.HasValue)
            {
                this.cmbFilterSourceJournal.SelectedIndex = DataViewModel.FilterProperties.SourceJournal.Value;
            }
        }

        private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.DataViewModel == null || e.AddedItems.Count == 0)
            {
                return;
            }

            // Stores the item's Source value rather than the combo index, so the stored value and
            // the index can differ.
            var source = e.AddedItems[0] as SourceJournalFilterItem;
            if (source == null)
            {
                return;
            }

            this.DataViewModel.FilterProperties.SourceJournal = source.Source;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Copies the combo's current period-13 option into the filter properties on every
        // selection change.
        DataViewModel.FilterProperties.SelectedPeriod13Option = SelectedPeriod13Option;
    }

    }
}
