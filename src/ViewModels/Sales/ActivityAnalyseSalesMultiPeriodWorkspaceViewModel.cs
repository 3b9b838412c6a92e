/*
 * Sets up the multi-period activity sales report as a spreadsheet workspace whose columns are
 * built from the data view model's period range on each bind. Bind must add the columns before the
 * base binding runs, and the name and description are fixed strings.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    public class ActivityAnalyseSalesMultiPeriodWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<
                         ActivityAnalyseSalesMultiPeriodView, ActivityAnalyseSalesMultiPeriodDataViewModel>
    {
        public ActivityAnalyseSalesMultiPeriodWorkspaceViewModel()
                      : this(null, null)
        { }

        public ActivityAnalyseSalesMultiPeriodWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
                    : base(context, dataParameters, false, 2)
        {
        }

        public override void Bind()
        {
            if (DataViewModel != null)
            {
                // Starts from an empty column set, so each Bind reflects only the current period
                // range.
                this.ClearColumns();
                this.AddPeriodColumns(DataViewModel.StartPeriod, DataViewModel.EndPeriod);
                // A total column is only added when more than one period is shown; for example,
                // StartPeriod equal to EndPeriod gives a single period column and no total.
                if (this.DataViewModel.StartPeriod != this.DataViewModel.EndPeriod)
                {
                    this.AddTotalColumn();
                }
            }

            base.Bind(); //binding needs to come after the columns
        }

        public override string Name
        {
            get { return "Analyse Sales [Activity Multi-Period]"; }
        }

        public override string Description
        {
            get
            {
                return "Provides your choice of activity dollar sales, activity quantities sold, or "
                    + "activity cost of sales for multiple periods in spreadsheet format, based on recorded invoices, "
                    + "not including quotes or orders.";
            }
        }
    }
}
