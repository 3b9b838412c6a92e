/*
 * Pairs the employee slip detail view with its data view model through the report workspace base,
 * and returns a fixed name and description. The parameterless constructor forwards a null context
 * and null parameters to the two-argument constructor. The description text is shared with the
 * employee slip summary workspace; only the name and the generic types differ.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class EmployeeSlipDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<EmployeeSlipDetailView, EmployeeSlipDetailDataViewModel>
  {
    public EmployeeSlipDetailWorkspaceViewModel()
      : this(null, null)
    {
    }

    public EmployeeSlipDetailWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        return "Activity Slip [Employee Detail]";
      }
    }

    public override string Description
    {
      get
      {
        return "Displays slip details of selected employee activities, activity types, slip status and date ranges, totalled by employee with selections to subtotal by customer, activity or job.";
      }
    }

    #endregion
  }
}
