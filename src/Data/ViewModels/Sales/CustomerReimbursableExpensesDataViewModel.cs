/*
 * Supplies the customer reimbursable expenses report with its rows, its default sort order, its
 * ribbon and additional filter views, and its filter properties. Each view and the filter
 * properties object is created on first access and then cached, so every caller shares one
 * instance per view model. The additional filters window and the base report both reach the same
 * CustomerReimbursableExpensesFilterProperties, through FilterPropertyProvider and
 * BaseFilterProperties.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Dao;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class CustomerReimbursableExpensesDataViewModel : ReportDataViewModel<RFCustomerReimbursableExpensesDataModel>
    {
        //used for the primary filters view
        private IRibbonControl _primaryFiltersView;
        /// <summary>
        /// Cached on first access by AdditionalFiltersView.
        /// </summary>
        private IReportAdditionalFiltersView _additionalFilters;
        /// <summary>
        /// Cached on first access by FilterPropertyProvider and shared with BaseFilterProperties.
        /// </summary>
        private CustomerReimbursableExpensesFilterProperties _customerReimbursableExpensesFilterProperties;

        public CustomerReimbursableExpensesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)

        {
            bool unused = base.PresumeReportIsSampling;
        }

        /// <summary>
        /// The dataParameters argument is not passed on, because the factory call takes no
        /// arguments.
        /// </summary>
        protected override ObservableCollection<RFCustomerReimbursableExpensesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return new ObservableCollection<RFCustomerReimbursableExpensesDataModel>(
                RFDataViewModelFactory.GetCustomerReimbursableExpenses());
        }

        /// <summary>
        /// Rows sort by customer name, then invoice date, supplier name and job identifier, all
        /// ascending; the strings are nested property paths on the data model.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                new SortDescription("LinkedCustomer.CardName", ListSortDirection.Ascending),
                new SortDescription("DateInvoice", ListSortDirection.Ascending),
                new SortDescription("Supplier.CardName", ListSortDirection.Ascending),
                new SortDescription("Job.Identifier", ListSortDirection.Ascending)
            };
        }

        /// <summary>
        /// Return the primary filters view for the customer reimbursable expenses report
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // The view is built once with this view model and reused on later reads.
                return _primaryFiltersView ?? (_primaryFiltersView = new CustomerReimbursableExpensesFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // The window reads FilterPropertyProvider.CustomerReimbursableExpensesFilterGroup,
                // so it edits the same filter state the report uses.
                return _additionalFilters ?? (_additionalFilters = new CustomerReimbursableExpensesAdditionalFiltersViewModel(this));
            }
        }

        /// <summary>
        /// Returns the same cached instance as FilterPropertyProvider, so the base report and the
        /// filter views never hold separate copies.
        /// </summary>
        public override ReportFilterProperties<RFCustomerReimbursableExpensesDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public CustomerReimbursableExpensesFilterProperties FilterPropertyProvider
        {
            // A new instance runs ResetFilters in its constructor, so it starts with status
            // Invoiced, no card filter and empty custom-list descriptions.
            get { return _customerReimbursableExpensesFilterProperties ?? (_customerReimbursableExpensesFilterProperties = new CustomerReimbursableExpensesFilterProperties()); }
        }

    }

}
