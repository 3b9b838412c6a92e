using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Dollar sales totalled by the referral source entered on sales within the chosen dates.
    /// </summary>
    public class ReferralSourceSummaryWorkspaceViewModel :
              ReportWorkspaceViewModelBase<ReferralSourceSummaryView, ReferralSourceSummaryDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReferralSourceSummaryWorkspaceViewModel"/> class.
        /// </summary>
        public ReferralSourceSummaryWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferralSourceSummaryWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public ReferralSourceSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        /// <summary>
        /// The title is fixed and uses the base export settings.
        /// </summary>
        public override string Name
        {
            get { return "Referral Source"; }
        }

        public override string Description
        {
            get { return "Displays within the selected date, the dollar sales amount for the referral source entered on your sales."; }
        }

    }
}
