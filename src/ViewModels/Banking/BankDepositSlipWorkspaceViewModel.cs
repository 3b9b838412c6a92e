/*
 * Report workspace for bank deposit slips. It pairs BankDepositSlipView with
 * BankDepositSlipDataViewModel and supplies a name and description. The description is looked up
 * as localised text each time it is read, and a built-in English text is used when the lookup
 * gives nothing.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Banking;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.UI.Framework.HuxleyDispatcher;
using VALNEVIK.Huxley.RF.API.ApplicationServices;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Banking
{
    public class BankDepositSlipWorkspaceViewModel : ReportWorkspaceViewModelBase<BankDepositSlipView, BankDepositSlipDataViewModel>
    {
        /// <summary>
        /// Passes a null context and null parameters to the two-argument constructor.
        /// </summary>
        public BankDepositSlipWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Hands the context and data parameters to the base unchanged.
        /// </summary>
        public BankDepositSlipWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        public override string Name
        {
            // Unlike the description, the name is a fixed literal and is not localised.
            get { return "Bank Deposit Slip"; }
        }

        public override string Description
        {
            get
            {
                // The lookup is repeated on every read; nothing is cached here.
                var description = RFLocalisationUtil.GetRFLocalisedText("Report_BankDepositSlip_Desc");
                // Both a null and an empty result fall back to the literal, so a localised entry
                // that is present but blank is never shown.
                return !string.IsNullOrEmpty(description) ? description : "Displays transactions deposited into bank/credit card accounts via Undeposited Funds account, for selected accounts/date range. Report is designed to reflect Australian banking requirements for the banking deposit slips.";
            }
        }
    }
}
