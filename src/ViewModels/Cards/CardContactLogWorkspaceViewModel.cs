using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Cards
{
    /// <summary>
    /// Workspace view model for a Card Contact Log report
    /// </summary>
    public class CardContactLogWorkspaceViewModel : ReportWorkspaceViewModelBase<CardContactLogListView, CardContactLogDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CardContactLogWorkspaceViewModel" /> class.
        /// </summary>
        public CardContactLogWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CardContactLogWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParameters">Data Viewmodel Parameters</param>
        public CardContactLogWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// Overridden property to gets the name of this report.
        /// </summary>
        public override string Name
        {
            get
            {
                // This is a fixed name, and the report takes no type parameter.
                return "Contact Log";
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                // The description says the report totals elapsed time across the entries in the
                // date range.
                return "Your contact log for selected card(s) within a date range. Totals elapsed time.";
            }
        }
    }
}
