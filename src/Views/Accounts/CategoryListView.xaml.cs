/*
 * Shows a category list report whose cells drill into a category detail window. The drilldown
 * handler and the enablement check both look at the clicked column and refuse category columns
 * whose value in that row is null or empty.
 */
using System.ComponentModel;
using System.Windows;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for CategoryListView.xaml
    /// </summary>
    public partial class CategoryListView : ReportView
    {
        public CategoryListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Acts only on data record drilldowns. The clicked column must be the category number,
        /// name, description or status, and that field must be non-empty; any other column, or an
        /// empty value, ends without opening anything. The detail window then opens in edit mode
        /// for the row's type and id, with no extra arguments.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFCategoryListDataModel selectedDataModel = null;
                string propertyName = string.Empty;

                // A cell that cannot be resolved to a column name and a category row ends the
                // drilldown here.
                if (GetDrilldownCellDetails<RFCategoryListDataModel>(drillDownArgs, out propertyName, out selectedDataModel) == false)
                    return;

                switch (propertyName)
                {
                    case "CategoryNumber":
                        {
                            if (selectedDataModel.CategoryNumber == null || selectedDataModel.CategoryNumber == string.Empty)
                                return;
                            break;
                        }

                    case "CategoryName":
                        {
                            if (selectedDataModel.CategoryName == null || selectedDataModel.CategoryName == string.Empty)
                                return;
                            break;
                        }

                    case "CategoryDescription":
                        {
                            if (selectedDataModel.CategoryDescription == null || selectedDataModel.CategoryDescription == string.Empty)
                                return;
                            break;
                        }

                    case "CategoryStatus":
                        {
                            if (selectedDataModel.CategoryStatus == null || selectedDataModel.CategoryStatus == string.Empty)
                                return;
                            break;
                        }

                    default:
                        {
                            return;
                        }
                }

                // Drill-down to the Category List Form view
                UIViewType uiViewType = UIViewType.UIViewCategoryDetail;
                var selectedObjectType = selectedDataModel.GetType();
                var selectedObjectId = selectedDataModel.Id;
                object[] viewArgs = null;

                RFDataViewModelFactory.ShowUIWindow(uiViewType, selectedObjectType, selectedObjectId, EditMode.Edit, viewArgs);
            }
        }

        /// <summary>
        /// Rows that are not category list models are never drillable. For the four category
        /// columns, a null or empty value disables drilldown. Any other column falls through the
        /// switch and is reported as enabled.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            if (dataModel is RFCategoryListDataModel)
            {
                RFCategoryListDataModel selectedDataModel = dataModel as RFCategoryListDataModel;

                switch (columnName)
                {
                    case "CategoryNumber":
                        {
                            if (selectedDataModel.CategoryNumber == null || selectedDataModel.CategoryNumber == string.Empty)
                                return false;
                            break;
                        }

                    case "CategoryName":
                        {
                            if (selectedDataModel.CategoryName == null || selectedDataModel.CategoryName == string.Empty)
                                return false;
                            break;
                        }

                    case "CategoryDescription":
                        {
                            if (selectedDataModel.CategoryDescription == null || selectedDataModel.CategoryDescription == string.Empty)
                                return false;
                            break;
                        }

                    case "CategoryStatus":
                        {
                            if (selectedDataModel.CategoryStatus == null || selectedDataModel.CategoryStatus == string.Empty)
                                return false;
                            break;
                        }
                }

                return true;
            }

            return false;
        }
    }
}
