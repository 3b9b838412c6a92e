// Stand-in for the host's presentation domain (VALNEVIK.Huxley.PresentationDomain.*): report filter and row
// entities the module builds and hands to the data layer.
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling
{
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;

    /// <summary>Filter values of the time-billing report queries.</summary>
    public class RptTimeBillingFilters : IRptTimeBillingFilters
    {
        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        public ActivityType ActivityType { get; set; }

        public ActivityStatus ActivityStatus { get; set; }

        public SlipStatus ActivitySlipStatus { get; set; }

        public SubtotalBy SubTotalType { get; set; }

        public IEnumerable<int> CardId { get; set; }

        public IEnumerable<int> ActivityId { get; set; }

        public IEnumerable<int> JobId { get; set; }

        public string FromId { get; set; }

        public string ToId { get; set; }

        public decimal FromAmount { get; set; }

        public decimal ToAmount { get; set; }

        public string Notes { get; set; }

        public string Identifiers { get; set; }

        public string CustomList1 { get; set; }

        public string CustomList2 { get; set; }

        public string CustomList3 { get; set; }
    }
}

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Accounts
{
    using VALNEVIK.Huxley.API.Entities;

    /// <summary>One row of the accrual profit and loss report.</summary>
    public class RptProfitAndLossAccrual
    {
        public int Id { get; set; }

        public int? ParentId { get; set; }

        public string Identifier { get; set; }

        public string AccountName { get; set; }

        public AccountType AccountType { get; set; }

        public SubAccountType SubType { get; set; }

        public int Level { get; set; }

        public bool IsHeader { get; set; }

        public bool IsVisible { get; set; }

        public bool ShowReportSubTotal { get; set; }

        public decimal? Balance { get; set; }
    }
}


