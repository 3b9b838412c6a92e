/*
 * Report view for future-dated exception transactions. It fills the shared report header from its
 * own data view model and lets a user click a row cell through to the business event behind that
 * row. The base ReportView calls IsCellDrilldownEnable to decide which cells are clickable and
 * OnReportDrilldown when one is clicked. Both depend on the row being an
 * RFExceptionsFutureDatedTransactionsDataModel.
 */
#region

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    public partial class ExceptionsFutureDatedTransactionsView : ReportView
    {
        #region Constructors

        public ExceptionsFutureDatedTransactionsView()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hides the base property with a typed view that is null when the base view model is of
        /// any other type, which is why SetBaseReportFields checks it before touching any field.
        /// </summary>
        protected ExceptionsFutureDatedTransactionsDataViewModel DataViewModel => base.DataViewModel as ExceptionsFutureDatedTransactionsDataViewModel;

        #endregion

        #region Overrides

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                if (DataViewModel.AsOf.HasValue)
                {
                    SetReportDateField(DataViewModel.AsOf.Value);
                }

                // The note flag is true for every Period13Options value except ExcludeAndSubtract.
                SetPeriod13AsteriskNote(DataViewModel.P13Option != global::VALNEVIK.Huxley.API.Enums.Period13Options.ExcludeAndSubtract);
            }
        }

        // Drilldown event handling
        // Click through to the detail transaction record
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string columnName = string.Empty;
            RFExceptionsFutureDatedTransactionsDataModel dataModel = null;
            // GetDrilldownCellDetails supplies the clicked column and its row; when it returns
            // false nothing is opened.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                return;

            RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.BusinessEventId.Value);
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var dataModelList = dataModel as RFExceptionsFutureDatedTransactionsDataModel;

            if (dataModelList != null)
            {
                // Date, source, ID and amount cells are always clickable, while card name, memo
                // and currency cells are clickable only when they hold text; any other column
                // falls through to false below.
                switch (columnName)
                {
                    case "DateOccured":
                    case "Source":
                    case "IdNo":
                    case "AmountString":
                        return true;
                    case "CardName":
                        return !string.IsNullOrEmpty(dataModelList.CardName);
                    case "Memo":
                        return !string.IsNullOrEmpty(dataModelList.Memo);
                    case "Currency":
                        return !string.IsNullOrEmpty(dataModelList.Currency);
                }
            }

            return false;
        }
        #endregion
    }
}
