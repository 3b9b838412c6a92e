/*
 * Registers the fiscal-year comparison activity sales report by pairing its view with its data
 * view model through the shared report workspace base. It adds only the fixed name and description
 * text; all data loading and binding come from the base.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    public class ActivityAnalyseSalesFYComparisonWorkspaceViewModel : ReportWorkspaceViewModelBase<
                         ActivityAnalyseSalesFYComparisonView, ActivityAnalyseSalesFYComparisonDataViewModel>
    {
        /// <summary>
        /// Chains to the full constructor with no context and no parameters, so both constructors
        /// take the same path.
        /// </summary>
        public ActivityAnalyseSalesFYComparisonWorkspaceViewModel() : this(null, null)
        { 
        }

        public ActivityAnalyseSalesFYComparisonWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            get { return "Analyse Sales [Activity - FY Comparison]"; }
        }

        public override string Description
        {
            get { return "Compares this year's dollar sales, units, gross profit, and percent margin for selected activities "
                    + "to figures for the same period in selected year, based on recorded invoices, omitting quotes and orders."; }
        }
    }
}
