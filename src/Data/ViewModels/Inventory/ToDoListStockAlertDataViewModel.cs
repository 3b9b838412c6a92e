/*
 * Loads stock alert rows for the to-do list report from the data factory. Along with the rows, it
 * keeps the custom field and custom list models that came with that result. Both models are
 * replaced on every load, so they always belong to the rows fetched last. They stay null until the
 * first load. Default sorting is by Name, then ItemNumber.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class ToDoListStockAlertDataViewModel : ReportDataViewModel<RFToDoListStockAlertDataModel>, ICustomFieldAndListDataModel
    {
        /// <summary>
        /// Assigned only in GetDataModels, so it is null until the first load.
        /// </summary>
        public IRFCustomListDataModel CustomListDataModel { get; private set; }
        public IRFCustomFieldDataModel CustomFieldDataModel { get; private set; }

        public ToDoListStockAlertDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var presume = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFToDoListStockAlertDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var cdm = RFDataViewModelFactory.GetToDoListStockAlertDataModels();

            // Taken from the same factory result as the rows, so the field and list models match
            // the data now shown.
            CustomFieldDataModel = cdm.CustomFieldDataModel;
            CustomListDataModel = cdm.CustomListDataModel;
            
            // The factory result is enumerated directly as the row source.
            return new ObservableCollection<RFToDoListStockAlertDataModel>(cdm);
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            var collection = new SortDescriptionCollection();
            var sortByName = new SortDescription("Name", ListSortDirection.Ascending);
            var sortByItemNumber = new SortDescription("ItemNumber", ListSortDirection.Ascending);

            // Name sorts first, and ItemNumber orders items that share a name.
            collection.Add(sortByName);
            collection.Add(sortByItemNumber);

            return collection;
        }
    }
}
