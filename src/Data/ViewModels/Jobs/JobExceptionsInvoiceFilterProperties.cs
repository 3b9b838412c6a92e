/*
 * Holds the filters for the invoice job-exceptions report. Card and balance-sheet choices become a
 * predicate ANDed onto an always-true start. The journal type and status affect only HasFilters
 * here; JobExceptionsInvoiceDataViewModel sends them to the data factory as report parameters.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    [Serializable]
    public class JobExceptionsInvoiceFilterProperties : ReportFilterProperties<RFJobExceptionsInvoiceDataModel>
    {
        /// <summary>
        /// Calling ResetFilters here gives a new instance no cards, all journals, all statuses and
        /// balance-sheet rows excluded.
        /// </summary>
        public JobExceptionsInvoiceFilterProperties()
        {
            ResetFilters();
        }
        public override void ResetFilters()
        {
            CardFilters = null;
            ShowActiveCards = true;
            SelectedJournalType = SourceJournalTypes.AllJournals;
            SelectedStatusType = SalePurchaseReportStatus.DisplayAll;
            IncludeBSAccounts = false;
        }

        protected override System.Linq.Expressions.Expression<Func<RFJobExceptionsInvoiceDataModel, bool>> BuildFilters()
        {
            var filters = PredicateBuilder.True<RFJobExceptionsInvoiceDataModel>();

            // A null or empty card list adds no clause, so every card passes.
            if (CardFilters != null && CardFilters.Any())
                filters = PredicateBuilder.And(filters, a => CardFilters.Contains(a.CardId));
            // Unless IncludeBSAccounts is true, balance-sheet rows are removed.
            if (IncludeBSAccounts == false)
                filters = PredicateBuilder.And(filters, a => !a.IsBalanceSheet);

            return filters;
        }
        /// <summary>
        /// Because &amp;&amp; binds before ||, the card part is true only for a non-empty list. For
        /// example, an empty CardFilters with every other setting at its default gives false.
        /// ShowActiveCards is not counted.
        /// </summary>
        public override bool HasFilters => CardFilters != null && CardFilters.Any() || SelectedJournalType != SourceJournalTypes.AllJournals || SelectedStatusType != SalePurchaseReportStatus.DisplayAll || IncludeBSAccounts;

        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public IEnumerable<int> CardFilters { get; set; }
        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public bool ShowActiveCards { get; set; }

        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public SourceJournalTypes SelectedJournalType { get; set; }
        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public SalePurchaseReportStatus SelectedStatusType { get; set; }
        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public bool IncludeBSAccounts { get; set; }
    }
}
