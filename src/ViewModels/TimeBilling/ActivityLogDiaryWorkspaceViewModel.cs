/*
 * Pairs the activity log diary view with the same data view model type that the activity log
 * detail workspace uses, so the two reports differ here only in their view and in their fixed name
 * and description. The parameterless constructor chains to the two-argument one with null
 * arguments, and that constructor passes them to the base.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class ActivityLogDiaryWorkspaceViewModel : ReportWorkspaceViewModelBase<ActivityLogDiaryView, ActivityLogDetailDataViewModel>
  {
    public ActivityLogDiaryWorkspaceViewModel()
      : this(null, null)
    {
    }

    public ActivityLogDiaryWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        //#CONST
        return "Activity Log - Diary";
      }
    }

    public override string Description
    {
      get
      {
        //#CONST
        return "Displays activity slips in a diary format for each employee.";
      }
    }

    #endregion
  }
}
