/*
 * Holds the filter state of the customer reimbursable expenses report and turns it into a
 * predicate expression over its data models. ResetFilters sets the defaults. BuildFilters ANDs
 * together optional custom-list equality tests, an optional customer id list and a required
 * reimbursement flag test. HasFilters reports whether any state differs from those defaults. The
 * nested group carries the three custom-list descriptions that the additional filters window
 * writes into.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.Predicates;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Dao;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class CustomerReimbursableExpensesFilterProperties : ReportFilterProperties<RFCustomerReimbursableExpensesDataModel>
    {
        /// <summary>
        /// Created on demand by the CustomerReimbursableExpensesFilterGroup getter.
        /// </summary>
        private CustomerReimbursableExpensesFilterGroup _customerReimbursableExpensesFilterGroup;

        public CustomerReimbursableExpensesFilterProperties()
        {
            // Reading CustomerReimbursableExpensesFilterGroup inside ResetFilters also creates the
            // group, so it exists after construction.
            ResetFilters();
        }

        public override void ResetFilters()
        {
            CardFilters = null;
            // Invoiced is the default state; BuildFilters maps it to IsReimburse == false, and
            // HasFilters does not count it as a filter.
            ReimburseStatusFilter = ReimburseStatus.Invoiced;
            CustomerReimbursableExpensesFilterGroup.Reset();
        }

        protected override Expression<Func<RFCustomerReimbursableExpensesDataModel, bool>> BuildFilters()
        {
            // Starting from True lets each And only narrow the result; with nothing else set, the
            // predicate still tests IsReimburse.
            var where = PredicateBuilder.True<RFCustomerReimbursableExpensesDataModel>();

            if (CustomerReimbursableExpensesFilterGroup != null)
            {
                // A null or empty description adds no condition. The lambda reads the group
                // property when the expression is evaluated, not when it is built. For example,
                // CustomListDesc1 "North" keeps only rows whose LinkedCustomer.CustomListValue1
                // equals "North".
                if (!string.IsNullOrEmpty(CustomerReimbursableExpensesFilterGroup.CustomListDesc1))
                    where = PredicateBuilder.And(where, t => t.LinkedCustomer.CustomListValue1 == CustomerReimbursableExpensesFilterGroup.CustomListDesc1);
                if (!string.IsNullOrEmpty(CustomerReimbursableExpensesFilterGroup.CustomListDesc2))
                    where = PredicateBuilder.And(where, t => t.LinkedCustomer.CustomListValue2 == CustomerReimbursableExpensesFilterGroup.CustomListDesc2);
                if (!string.IsNullOrEmpty(CustomerReimbursableExpensesFilterGroup.CustomListDesc3))
                    where = PredicateBuilder.And(where, t => t.LinkedCustomer.CustomListValue3 == CustomerReimbursableExpensesFilterGroup.CustomListDesc3);
            }

            // Null means all customers. A non-null but empty sequence matches no row, since
            // Contains is then false for every id.
            if (CardFilters != null)
                where = PredicateBuilder.And(where, a => CardFilters.Contains(a.LinkedCustomer.Id));

            // The comparison is copied into a local, so the predicate uses the status as it was at
            // build time. Only Reimbursed gives true; Invoiced or any other value gives false. For
            // example, Reimbursed keeps only rows with IsReimburse true.
            var isReimburse = ReimburseStatusFilter == ReimburseStatus.Reimbursed;
            where = PredicateBuilder.And(where, a => a.IsReimburse == isReimburse);

            return where;
        }

        public override bool HasFilters
        {
            // True when the status is not Invoiced, a customer id list is set (even an empty one),
            // or any custom-list description is non-empty.
            get { return ReimburseStatusFilter != ReimburseStatus.Invoiced || CardFilters != null || CustomerReimbursableExpensesFilterGroup.HasFilters; }
        }

        /// <summary>
        /// Customer ids compared against LinkedCustomer.Id in BuildFilters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Selection)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Selection)]
        public ReimburseStatus ReimburseStatusFilter { get; set; }

        /// <summary>
        /// Read-only; the getter creates the group on first use, so it never returns null.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Field)]
        public CustomerReimbursableExpensesFilterGroup CustomerReimbursableExpensesFilterGroup
        {
            get { return _customerReimbursableExpensesFilterGroup ?? (_customerReimbursableExpensesFilterGroup = new CustomerReimbursableExpensesFilterGroup()); }
        }
    }
    /// <summary>
    /// Holds the three custom-list descriptions that BuildFilters compares with the linked
    /// customer's CustomListValue1 to 3.
    /// </summary>
    [Serializable]
    public class CustomerReimbursableExpensesFilterGroup : ReportEnityFilterGroup<RFCustomerReimbursableExpensesDataModel>
    {
        public CustomerReimbursableExpensesFilterGroup()
        {
        }

        /// <summary>
        /// An empty string is treated the same as null by both HasFilters and BuildFilters, so
        /// Reset clears every custom-list condition.
        /// </summary>
        public override void Reset()
        {
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        public bool HasFilters
        {
            get { return !string.IsNullOrEmpty(CustomListDesc1) || !string.IsNullOrEmpty(CustomListDesc2) || !string.IsNullOrEmpty(CustomListDesc3); }
        }

        public override IEnumerable<RFCustomerReimbursableExpensesDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Gets or sets Description for custom list 1
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Field)]
        public String CustomListDesc1 { get; set; }
     
        /// <summary>
        /// Gets or sets Description for custom list 2
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Field)]
        public String CustomListDesc2 { get; set; }
       
        /// <summary>
        /// Gets or sets Description for custom list 3
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Field)]
        public String CustomListDesc3 { get; set; }
    }
}
