/*
 * Holds the one inner filter of the security audit report, a set of user ids, on top of
 * ReportEnityFilterGroup. Reset clears it to null. SearchEntityIds projects Ids from
 * SearchEntities, and here that source is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals
{
    [Serializable]
    public class TransactionJournalSecurityAuditFilterGroup :
        ReportEnityFilterGroup<RFTransactionJournalSecurityAuditDataModel>
        
    {
        public TransactionJournalSecurityAuditFilterGroup()
        {
        }

        public override void Reset()
        {
            UserIdFilter = null;
        }

        public override IEnumerable<RFTransactionJournalSecurityAuditDataModel> SearchEntities()
        {
            // Gives null rather than an empty sequence.
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            // The null-conditional operator lets a null entity list pass through as null instead
            // of throwing.
            return this.SearchEntities()?.Select(c => c.Id);
        }

        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public IEnumerable<int> UserIdFilter { get; set; }
    }
}
