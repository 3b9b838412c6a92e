/*
 * Pairs the activities list view with its data view model through the report workspace base, and
 * returns a fixed name and description for the report. The parameterless constructor chains to the
 * two-argument one with a null context and null parameters, and that constructor passes both
 * unchanged to the base. Nothing else is overridden.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class OtherTimeBillingReportsActivitiesListWorkspaceViewModel : ReportWorkspaceViewModelBase<OtherTimeBillingReportsActivitiesListView, OtherTimeBillingReportsActivitiesListDataViewModel>
  {
    public OtherTimeBillingReportsActivitiesListWorkspaceViewModel()
      : this(null, null)
    {
    }

    public OtherTimeBillingReportsActivitiesListWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        return "Activities List";
      }
    }

    public override string Description
    {
      get
      {
        return "Displays activity ID# & name, type, units of measure, status and rate of selected Activities.";
      }
    }

    #endregion
  }
}
