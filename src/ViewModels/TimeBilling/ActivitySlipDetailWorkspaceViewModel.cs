/*
 * Pairs the activity slip detail view with its data view model through the report workspace base,
 * and returns a fixed name and description. The parameterless constructor forwards a null context
 * and null parameters to the two-argument constructor, which passes them unchanged to the base. No
 * other state or behaviour is added.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class ActivitySlipDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<ActivitySlipDetailView, ActivitySlipDetailDataViewModel>
  {
    public ActivitySlipDetailWorkspaceViewModel()
      : this(null, null)
    {
    }

    public ActivitySlipDetailWorkspaceViewModel(IRFServiceContext context,
            RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        return "Activity Slip [Activity Detail]";
      }
    }

    public override string Description
    {
      get
      {
        return "Displays slip details of selected activities, activity types, slip status and date ranges, totalled by activity with selections to subtotal by customer, employee or job.";
      }
    }

    #endregion
  }
}
