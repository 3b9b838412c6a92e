/*
 * Sets up the multicurrency customer sale summary report on the report workspace base with a
 * detail indent of one. Unlike its neighbours, its description comes from localised resources
 * rather than a literal string.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    public class CustomerSaleSummaryMultiCurrencyWorkspaceViewModel :
              ReportWorkspaceViewModelBase<CustomerSaleSummaryMultiCurrencyListView, CustomerSaleSummaryDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerSaleSummaryMultiCurrencyWorkspaceViewModel"/> class.
        /// </summary>
        public CustomerSaleSummaryMultiCurrencyWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerSaleSummaryMultiCurrencyWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public CustomerSaleSummaryMultiCurrencyWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Assigned in the full constructor, which the parameterless constructor chains to, so
            // every instance gets this indent.
            this.ExcelDetailIndent = 1;
        }
        
        public override string Name
        {
            // Fixed, unlike Description, so the name is not localised.
            get { return "Sales [Customer Summary]"; }
        }

        public override string Description
        {
            // Fetched by resource key on every read rather than cached in this class.
            get { return RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSaleSummary_Description"); }
        }
    }
}
