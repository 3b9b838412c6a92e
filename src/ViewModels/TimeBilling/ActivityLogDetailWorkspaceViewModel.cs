/*
 * Pairs the activity log detail view with its data view model through the report workspace base,
 * and reports a fixed name and description. The parameterless constructor chains to the
 * two-argument one with a null context and null parameters, and that constructor hands both
 * straight to the base.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class ActivityLogDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<ActivityLogDetailView, ActivityLogDetailDataViewModel>
  {
    public ActivityLogDetailWorkspaceViewModel()
      : this(null, null)
    {
    }

    public ActivityLogDetailWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        //#CONST
        return "Activity Log - Detail";
      }
    }

    public override string Description
    {
      get
      {
        //#CONST
        return "Displays activity slips in detailed format for each employee.";
      }
    }

    #endregion
  }
}
