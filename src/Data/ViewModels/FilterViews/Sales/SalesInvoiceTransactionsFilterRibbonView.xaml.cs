/*
 * Ribbon filter view for a sales invoice transactions report. It fills a source-journal combo with
 * four fixed entries and restores the stored journal and customer card selections from the view
 * model's filter provider. Later user changes are written back to that provider through event
 * handlers, which are attached only after the initial values are set. Browse-button handlers
 * reload each selector's preselection from the provider before browsing. OnFiltersReset reselects
 * the stored journal and clears both selectors.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    using System;
    using System.Windows.Controls;

    using Huxley.RF.API.Reports.ViewModels;
    using Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using Huxley.RF.Reports.Data.ViewModels.Sales;

    using System.Linq;

    using Huxley.RF.Core.Presentation.Controls;

    public partial class SalesInvoiceTransactionsFilterRibbonView : ReportPrimaryFiltersView
    {
        public SalesInvoiceTransactionsFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// Accepts any IReportDataViewModel, but the DataViewModel property yields null unless it
        /// is a SalesInvoiceTransactionsDataViewModel.
        /// </summary>
        public SalesInvoiceTransactionsFilterRibbonView(IReportDataViewModel invoiceTransViewModel)
            : base(invoiceTransViewModel)
        {
            this.InitializeComponent();
            this.InitialiseFilterItems();
        }

        public SalesInvoiceTransactionsDataViewModel DataViewModel => base.DataViewModel as SalesInvoiceTransactionsDataViewModel;

        /// <summary>
        /// Returns the Source of the selected entry: 0 Sales, 1 Disbursements, 2 Receipts, 3 All.
        /// It returns 0 when nothing is selected, the same value as Sales.
        /// </summary>
        public int SelectedSourceJournal
        {
            get
            {
                var item = this.cmbFilterSourceJournal.GetSelectedItem<SourceJournalFilterItem>();
                return item != null ? item.Source : 0;
            }
        }

        private void InitialiseFilterItems()
        {
            this.cmbFilterSourceJournal.Items.Clear();
            // Source is the loop index, so combo position and stored journal number match;
            // Receipts, for example, is item 2 with Source 2.
            for (int i = 0; i < 4; i++)
            {
                string sourceName = string.Empty;
                switch (i)
                {
                    case 0:
                        sourceName = "Sales";
                        break;

                    case 1:
                        sourceName = "Disbursements";
                        break;

                    case 2:
                        sourceName = "Receipts";
                        break;

                    case 3:
                        sourceName = "All";
                        break;
                }

                this.cmbFilterSourceJournal.Items.Add(new SourceJournalFilterItem() { Source = i, SourceName = sourceName });
            }

            // The stored source journal, or All (Source 3) when none is stored, is selected before the
            // SelectionChanged handler is attached, so this selection is not written to the filter settings.
            var storedSource = this.DataViewModel?.FilterPropertyProvider?.SelectedSourceJournal ?? 3;
            // A stored value outside 0 to 3 matches no entry, which leaves nothing selected and
            // makes SelectedSourceJournal return 0.
            this.cmbFilterSourceJournal.SelectedItem = this.cmbFilterSourceJournal.GetItems<SourceJournalFilterItem>().FirstOrDefault(item => item.Source == storedSource);
            this.cmbFilterSourceJournal.SelectionChanged += this.cmbFilterSourceJournal_SelectionChanged;

            // Invoices are not restored at startup. They are cleared here and pushed into the
            // selector from the provider only when browse is clicked.
            this.invoicesSelControl.ResetControl();
            this.invoicesSelControl.EntitySelectionBrowseButtonClicked += this.invoicesSelControl_EntitySelectionBrowseButtonClicked;
            this.invoicesSelControl.EntitySelectionChanged += this.invoicesSelControl_EntitySelectionChanged;

            this.customerSelControl.ResetControl();
            this.customerSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.SelectedCards;
            // Reads the SHOWINACTIVECARDS report parameter, passing true as the fallback value.
            this.customerSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter<bool>("SHOWINACTIVECARDS", true));
            this.customerSelControl.EntitySelectionBrowseButtonClicked += this.customerSelControl_EntitySelectionBrowseButtonClicked;
            this.customerSelControl.EntitySelectionChanged += this.customerSelControl_EntitySelectionChanged;
        }

        private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores changes that add no item, such as the selection being cleared, so the stored
            // journal is kept.
            if (this.DataViewModel == null || e.AddedItems.Count == 0)
            {
                return;
            }

            var item = e.AddedItems[0] as SourceJournalFilterItem;
            if (item == null)
            {
                return;
            }

            this.DataViewModel.FilterPropertyProvider.SelectedSourceJournal = item.Source;
        }

        private void invoicesSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            // Supplies the stored invoice ids before browsing, since they are not loaded into the
            // selector at startup.
            this.invoicesSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.SelectedInvoices;
        }

        private void invoicesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            this.DataViewModel.FilterPropertyProvider.SelectedInvoices = args.EntitySelection.SelectedEntityIds;
        }

        private void customerSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Replaces the stored card list with the selector's current ids.
            this.DataViewModel.FilterPropertyProvider.SelectedCards = args.EntitySelection.SelectedEntityIds;
        }

        private void customerSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            this.customerSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.SelectedCards;
        }

        public override void OnFiltersReset()
        {
            // The base reset runs first, so the journal read below is whatever the provider holds
            // after it.
            base.OnFiltersReset();

            if (this.DataViewModel != null && this.DataViewModel.FilterPropertyProvider != null)
            {
                if (this.DataViewModel.FilterPropertyProvider.SelectedSourceJournal.HasValue)
                {
                    // Setting SelectedItem raises SelectionChanged, whose handler writes the same
                    // Source back. When no journal is stored, the combo keeps its current
                    // selection.
                    this.cmbFilterSourceJournal.SelectedItem = this.cmbFilterSourceJournal.GetItems<SourceJournalFilterItem>().FirstOrDefault(item => item.Source == this.DataViewModel.FilterPropertyProvider.SelectedSourceJournal.Value);
                }
            }

            // Both entity selectors are cleared after the journal is restored.
            this.invoicesSelControl.ResetControl();
            this.customerSelControl.ResetControl();
        }
    }
}
