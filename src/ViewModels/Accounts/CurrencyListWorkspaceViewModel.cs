/*
 * Report workspace view model that pairs CurrencyListView with CurrencyListDataViewModel. Apart
 * from a fixed Name and Description, all of its behaviour comes from the base class.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

    #endregion

    public class CurrencyListWorkspaceViewModel : ReportWorkspaceViewModelBase<CurrencyListView, CurrencyListDataViewModel>
    {
        /// <summary>
        /// Passes null for both the service context and the data parameters through the
        /// two-argument constructor to the base.
        /// </summary>
        public CurrencyListWorkspaceViewModel()
            : this(null, null)
        { }

        public CurrencyListWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }


        public override string Name
        {
            get { return "Currencies List"; }
        }

        public override string Description
        {
            get { return "Displays a list of your currencies."; }
        }

    }
}
