/*
 * Pairs the hourly productivity summary view with its data view model through the report workspace
 * base, and returns a fixed name and description. The parameterless constructor forwards a null
 * context and null parameters to the two-argument constructor. The description string is the same
 * as the hourly productivity detail workspace's, so only the name and the generic view and data
 * types distinguish them.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TimeBilling
{
  public class ProductivityHourlySummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<ProductivityHourlySummaryView, ProductivityHourlySummaryDataViewModel>
  {
    public ProductivityHourlySummaryWorkspaceViewModel()
      : this(null, null)
    {
    }

    public ProductivityHourlySummaryWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        return "Hourly Productivity [Summary]";
      }
    }

    public override string Description
    {
      get
      {
        return "For each employee, this report provides total of actual hours, total adjustments, chargeable hours, non-chargeable hours and the percent of actual hours for each activity.(Only hourly activities will be reported on.)";
      }
    }

    #endregion
  }
}
