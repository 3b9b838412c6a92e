/*
 * Holds the secondary currency filter for customer payment reports; the group does no entity
 * search of its own and carries the currency ID selection.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class SalesCustomerPaymentFilterGroup : ReportEnityFilterGroup<RFSalesCustomerPaymentDataModel> {
        public override IEnumerable<RFSalesCustomerPaymentDataModel> SearchEntities() {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds() {
            return null;
        }

        public override void Reset() {
            CurrencyFilters = null;
        }

        /// <summary>
        /// Null means no currency restriction; any non-null set, even an empty one, is applied by
        /// the filter properties as a match on each payment's currency ID.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> CurrencyFilters {
            get;
            set;
        }
	}
}
