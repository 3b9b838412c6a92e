/*
 * Pairs the unprocessed activity slips view with its data view model through the report workspace
 * base, and returns a fixed name and description for the report. The parameterless constructor
 * chains to the two-argument one with a null context and null parameters, and that constructor
 * passes both unchanged to the base. No other member of the base is overridden here.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class OtherTimeBillingReportsUnprocessedActivitySlipsWorkspaceViewModel : ReportWorkspaceViewModelBase<OtherTimeBillingReportsUnprocessedActivitySlipsView, OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel>
  {
    public OtherTimeBillingReportsUnprocessedActivitySlipsWorkspaceViewModel()
      : this(null, null)
    {
    }

    public OtherTimeBillingReportsUnprocessedActivitySlipsWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        return "Unprocessed Activity Slips";
      }
    }

    public override string Description
    {
      get
      {
        return "Displays all activity slips that have been assigned a Payroll Category but have not yet been processed as time billing slips within payroll.";
      }
    }

    #endregion
  }
}
