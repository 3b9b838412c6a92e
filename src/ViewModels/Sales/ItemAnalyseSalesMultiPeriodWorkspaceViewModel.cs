/*
 * Sets up a spreadsheet-style item sales report whose columns follow the period range in its data
 * view model. The constructor passes false and 2 to the spreadsheet base, where the customer and
 * salesperson multi-period reports pass 1. Bind clears and rebuilds the period columns from
 * StartPeriod to EndPeriod and adds a total column only for a range of more than one period. It
 * then always calls the base Bind.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Presentation;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.UI.Framework.Controls.Controls;
using VALNEVIK.Huxley.UI.Framework.Controls.Editors;
using VALNEVIK.Huxley.UI.Framework.ControlsFC7.ControlsFC7.Grid;
using VALNEVIK.Huxley.UI.Framework.ControlsFC7.ControlsFC7.Grid.Columns.Storage;
using VALNEVIK.Huxley.UI.Model.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Resources.Culture;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// A report on the dollar sales, cost of sales, quantities etc by item within a range of periods.
    /// </summary>
    public class ItemAnalyseSalesMultiPeriodWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<ItemAnalyseSalesMultiPeriodView, ItemAnalyseSalesMultiPeriodDataViewModel>
    {
        #region Constructors

        /// <summary>
        /// Chains with a null context and null parameters.
        /// </summary>
        public ItemAnalyseSalesMultiPeriodWorkspaceViewModel()
            : this(null, null)
        { }

        /// <summary>
        /// Creates a new instance of a ItemAnalyseSalesMultiPeriodWorkspaceViewModel with the specified parameters.
        /// </summary>
        public ItemAnalyseSalesMultiPeriodWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
           : base(context, dataParameters, false, 2)
        {
        }

        public override void Bind()
        {
            // Without a data view model, the column set is not touched and only the base Bind
            // runs.
            if (DataViewModel != null)
            {
                // Clearing first makes each Bind rebuild the columns from the current range
                // instead of appending to a previous set.
                ClearColumns();

                AddPeriodColumns(DataViewModel.StartPeriod, DataViewModel.EndPeriod);

                // For example, StartPeriod 7 to EndPeriod 7 gives one period and no total, while 7
                // to 9 gets its period columns and a total.
                if (DataViewModel.StartPeriod != DataViewModel.EndPeriod)
                    AddTotalColumn();
            }

            // Runs in both branches, after the columns have been rebuilt.
            base.Bind();
        }

        #endregion

        #region Properties

        public override string Name
        {
            get { return "Analyse Sales [Item Multi-Period]"; }
        }

        public override string Description
        {
            get { return "Provides your choice of item dollar sales, item quantities sold, or item cost of sales for multiple periods in spreadsheet format, based on recorded invoices, not including quotes or orders."; }
        }
        #endregion

    }

}
