/*
 * Code-behind for the default accounts list report. When a user drills into a data-record cell, it
 * gets the row's data model and opens the form of the row's linked account, read-only when the
 * clicked cell is the linked account's description. The override at the bottom marks a cell as
 * drillable only when its row model is the accounts-list data model.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.ListingFilters;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using System.Windows.Controls;
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// DefaultAccountsListView.xaml 的交互逻辑
    /// </summary>
    public partial class DefaultAccountsListView : ReportView
    {
        #region Constructors
        public DefaultAccountsListView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region View Properties

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drilldowns that carry the record event-args type are handled; every
            // other drilldown is ignored.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFDefaultAccountsListDataModel dataModel = null;
                string propertyName = string.Empty;

                // The helper supplies the clicked column's property name and the row's model. A
                // false result or a null model ends the drilldown without opening anything.
                var isOk = this.GetDrilldownCellDetails<RFDefaultAccountsListDataModel>(drillDownArgs, out propertyName, out dataModel);

                // cell can't caculate account id
                if (!isOk)
                {
                    return;
                }

                if (dataModel == null)
                {
                    return;
                }

                var viewTye = typeof(VALNEVIK.Huxley.API.Entities.IAccount);
                object[] extraParams = null;
                // The property name picks the form's extra parameters: the linked account
                // description passes ReadOnly, and any other column leaves them null.
                switch (propertyName)
                {
                    case "LinkedAccount.AccountDescription":
                        extraParams = new object[] { AccountDetailType.ReadOnly };// not open with re-direct
                        break;

                    default: // account name
                        break;
                }
                // The form always opens in Edit mode, keyed by the row's LinkedAccountId.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.AccountForm, viewTye, dataModel.LinkedAccountId, EditMode.Edit, extraParams);
            }
        }

        /// <summary>
        /// The column name is not checked, so every cell of a matching row counts as drillable.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            return dataModel is RFDefaultAccountsListDataModel;
        }
        #endregion
    }
}
