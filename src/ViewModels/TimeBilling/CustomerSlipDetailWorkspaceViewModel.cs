/*
 * Pairs the customer slip detail view with its data view model through the report workspace base,
 * and returns a fixed name and description. The parameterless constructor forwards a null context
 * and null parameters to the two-argument constructor. The description text matches the one the
 * customer slip summary workspace returns, so only the name and the view and data types tell the
 * two apart.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class CustomerSlipDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<CustomerSlipDetailView, CustomerSlipDetailDataViewModel>
  {
    public CustomerSlipDetailWorkspaceViewModel()
      : this(null, null)
    {
    }

    public CustomerSlipDetailWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        //#CONST
        return "Activity Slip [Customer Detail]";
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
