/*
 * Report workspace view model for prepaid transaction exceptions whose title depends on the
 * product profile and the data view model's txnType. Name delegates to GetReportName. After the
 * base Bind finishes, Bind pushes CustomName onto the owning window's ribbon. Description also
 * depends on whether the product code is Sales.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;
    using VALNEVIK.Huxley.RF.Reports.Views.Base;

    #endregion

    public class ExceptionsPrepaidTransactionsWorkspaceViewModel : ReportWorkspaceViewModelBase<ExceptionsPrepaidTransactionsView, ExceptionsPrepaidTransactionsDataViewModel>
    {
        public ExceptionsPrepaidTransactionsWorkspaceViewModel()
            : this(null, null)
        { }

        public ExceptionsPrepaidTransactionsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        /// <summary>
        /// A Sales product profile returns the sales title before txnType is read. Otherwise
        /// txnType 0, 1 and 2 map to All, Sales and Purchases, and any other value gives the plain
        /// title. For example, txnType 2 outside Sales yields the Purchases title. Outside Sales,
        /// DataViewModel must be non-null by the time this runs.
        /// </summary>
        private string GetReportName()
        {
            if (RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.Sales)
            {
                return "Prepaid Transactions [Sales]";
            }

            switch (this.DataViewModel.txnType)
            {
                case 0:
                    return "Prepaid Transactions [All]";
                case 1:
                    return "Prepaid Transactions [Sales]";
                case 2:
                    return "Prepaid Transactions [Purchases]";
            }

            return "Prepaid Transactions";
        }

        private void ResetWindowTitle(string title)
        {
            // The as-cast yields null for a view of another type, and the next check treats that
            // the same as a missing owner window.
            var reportView = this.View as ReportView;

            if (reportView == null || reportView.OwnerAppWindow == null)
            {
                return;
            }

            reportView.OwnerAppWindow.SetRibbonTitle(title);
        }

        public override void Bind()
        {
            base.Bind();


            // Runs after base.Bind, so the ribbon title is set once base binding is done.
            this.ResetWindowTitle(this.CustomName);
        }

        public override string Name
        {
            get { return GetReportName(); }
        }

        public override string Description
        {
            get
            {
                if (RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.Sales)
                {
                    return "Displays payments dated before their associated sales.";
                }

                return "Displays payments dated before their associated sales and purchases.";
            }
        }
    }
}
