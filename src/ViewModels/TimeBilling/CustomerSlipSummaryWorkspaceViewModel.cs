/*
 * Pairs the customer slip summary view with its data view model through the report workspace base,
 * and returns a fixed name and description. The parameterless constructor forwards a null context
 * and null parameters to the two-argument constructor. The description is the same text as the
 * customer slip detail workspace's, so only the name and the view and data types tell these
 * reports apart.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class CustomerSlipSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<CustomerSlipSummaryView, CustomerSlipSummaryDataViewModel>
  {
    public CustomerSlipSummaryWorkspaceViewModel()
      : this(null, null)
    {
    }

    public CustomerSlipSummaryWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        //#CONST
        return "Activity Slip [Customer Summary]";
      }
    }

    public override string Description
    {
      get
      {
        //#CONST
        return "Displays slip details of selected customer activities, activity types, slip status and date ranges, totalled by customer with selections to subtotal by employee, activity or job.";
      }
    }

    #endregion
  }
}
