/*
 * Holds the currency id list that the closed-invoices filter properties test against each row's
 * ForeignCurrencyId. Both search methods return null, so the group supplies no entity search.
 * Reset sets the list to null, which removes the currency restriction.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using System.Collections.Generic;

    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

    [System.Serializable]
    public class CustomerPaymentClosedInvoicesFilterGroup : ReportEnityFilterGroup<RFCustomerPaymentClosedInvoicesDataModel>
    {
        public override IEnumerable<RFCustomerPaymentClosedInvoicesDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        [ReportFilterProperty(ReportFilterType.NonWorkplace)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        public override void Reset()
        {
            this.CurrencyFilters = null;
        }
    }
}
