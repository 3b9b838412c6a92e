/*
 * Ties the tax code list view to its data view model and supplies the report's display name and
 * description, preferring localised text. Each getter asks the localisation utility for its
 * resource key on every read. When that lookup returns null or an empty string, the getter falls
 * back to a built-in English string, so a missing resource never yields a blank title.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.TaxCodes;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.TaxCodes
{
  public class TaxCodeListWorkspaceViewModel : ReportWorkspaceViewModelBase<TaxCodeListView, TaxCodeListDataViewModel>
  {
    /// <summary>
    /// Passes null for both the context and the data parameters to the two-argument constructor.
    /// </summary>
    public TaxCodeListWorkspaceViewModel()
      : this(null, null)
    {
    }

    public TaxCodeListWorkspaceViewModel(IRFServiceContext context,
      RFDataParameterCollection dataParameters) : base(context, dataParameters)
    {
    }

    #region Overrides

    public override string Name
    {
      get
      {
        string reportNameUIOption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Name");
        if (!string.IsNullOrEmpty(reportNameUIOption))
          return reportNameUIOption;
        // Reached when the lookup for the name key gives null or empty text.
        return "Tax Code List";
      }
    }

    public override string Description
    {
      get
      {
        string reportDescriptionUIOption = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Description");
        if (!string.IsNullOrEmpty(reportDescriptionUIOption))
          return reportDescriptionUIOption;
        return "Displays your tax codes and descriptions, tax type, rate and linked card for payment of selected tax codes.";
      }
    }

    #endregion
  }
}
