/*
 * Price list summary report view that titles its three custom-list and three custom-field columns
 * with labels from RFDataViewModelFactory.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    public partial class PriceListSummaryView : ReportView
    {
        /// <summary>
        /// Typed view of the base view model; the "as" cast yields null when the base model is
        /// another type.
        /// </summary>
        private PriceListSummaryDataViewModel PLSDataViewModel { get { return this.DataViewModel as PriceListSummaryDataViewModel; } }


        public PriceListSummaryView()
        {
            InitializeComponent();
        }

        protected override void SetBaseReportFields()
        {
            // Slots 0 to 2 map to ItemCustomList1 to 3; list headers take the label's ListName,
            // while field headers below use the returned value directly.
            ItemCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(1, 0).ListName;
            ItemCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(1, 1).ListName;
            ItemCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(1, 2).ListName;
            ItemCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 0);
            ItemCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 1);
            ItemCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 2);
        }
    }
}
