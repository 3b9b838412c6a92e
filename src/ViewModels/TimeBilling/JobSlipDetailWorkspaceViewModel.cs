/*
 * Pairs the job slip detail view with its data view model through the report workspace base, and
 * returns a fixed name and description. The parameterless constructor forwards null for both the
 * context and the parameters to the two-argument constructor. The description is identical to the
 * job slip summary workspace's; only the name and the generic types separate them.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class JobSlipDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<JobSlipDetailView, JobSlipDetailDataViewModel>
  {
    public JobSlipDetailWorkspaceViewModel()
      : this(null, null)
    {
    }

    public JobSlipDetailWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        return "Activity Slip [Job Detail]";
      }
    }

    public override string Description
    {
      get
      {
        return "Displays slip details of selected job activities, activity types, slip status and date ranges, totalled by job with selections to subtotal by activity, customer or employee.";
      }
    }

    #endregion
  }
}
