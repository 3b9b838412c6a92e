namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory {
    public partial class PriceListDetailView : VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView {
        protected VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.PriceListDetailDataViewModel DataViewModel {
            get {
                return base.DataViewModel as VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.PriceListDetailDataViewModel;
            }
        }
        public PriceListDetailView() {
            this.InitializeComponent();
            base.Loaded += this.PriceListDetailView_Loaded;
        }
        private void PriceListDetailView_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            this.DataViewModel.DataFiltersChanged += this.DataViewModel_DataFiltersChanged;
        }
        private void DataViewModel_DataFiltersChanged(object sender, System.EventArgs e) {
            if (this.DataViewModel == null) {
                return;
            }
            switch (this.DataViewModel.FilterPropertyProvider.PriceLevel) {
                case VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.PriceLevel.All:
                    this.LevelA.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelB.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelC.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelD.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelE.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelF.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    break;
                case VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.PriceLevel.A:
                    this.LevelA.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelB.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelC.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelD.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelE.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelF.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    break;
                case VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.PriceLevel.B:
                    this.LevelA.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelB.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelC.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelD.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelE.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelF.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    break;
                case VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.PriceLevel.C:
                    this.LevelA.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelB.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelC.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelD.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelE.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelF.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    break;
                case VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.PriceLevel.D:
                    this.LevelA.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelB.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelC.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelD.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelE.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelF.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    break;
                case VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.PriceLevel.E:
                    this.LevelA.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelB.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelC.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelD.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelE.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    this.LevelF.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    break;
                case VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.PriceLevel.F:
                    this.LevelA.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelB.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelC.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelD.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelE.GroupFooterVisiblity = System.Windows.Visibility.Collapsed;
                    this.LevelF.GroupFooterVisiblity = System.Windows.Visibility.Visible;
                    break;
            }
            this.UpdateGroupStyles(false);
        }
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel) {
            switch (columnName) {
                case "ItemNumber":
                case "BuyTaxCode":
                case "ItemName":
                case "CurrentPrice":
                case "SellingUnitOfMeasure":
                case "SellingPriceType":
                case "Item.CustomList1":
                case "Item.CustomList2":
                case "Item.CustomList3":
                case "QuantityOnHand":
                case "MinimumLevelForReinventoryAlert":
                case "SupplierCompanyName":
                case "BuyingUnitOfMeasure":
                case "Phone":
                case "Fax":
                case "DefaultReorderQuantity":
                case "SellTaxCode":
                case "ItemDescription":
                case "Item.CustomField1":
                case "Item.CustomField2":
                case "Item.CustomField3":
                    return true;
                default:
                    return false;
            }
        }
        internal override void OnReportDrilldown(VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDrilldownEventArgs drillDownArgs) {
            if ((drillDownArgs.DrilldownType == VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.DrilldownType.DataRecord) && (drillDownArgs is VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDataRecordDrilldownEventArgs)) {
                VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.RFPriceListDetailDataModel dataModel = null;
                string columnName = string.Empty;
                if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel)) {
                    return;
                }
                VALNEVIK.Huxley.UI.API.Base.UIViewType viewType = VALNEVIK.Huxley.UI.API.Base.UIViewType.None;
                VALNEVIK.Huxley.UI.API.Base.EditMode editMode = VALNEVIK.Huxley.UI.API.Base.EditMode.Insert;
                if (columnName == "QuantityOnHand") {
                    viewType = VALNEVIK.Huxley.UI.API.Base.UIViewType.Inventory;
                    editMode = VALNEVIK.Huxley.UI.API.Base.EditMode.Insert;
                } else {
                    viewType = VALNEVIK.Huxley.UI.API.Base.UIViewType.Item;
                    editMode = VALNEVIK.Huxley.UI.API.Base.EditMode.Update;
                }
                System.Type modelType = dataModel.GetType();
                int entityId = dataModel.ItemId;
                object[] constructionParams = null;
                VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, modelType, entityId, editMode, constructionParams);
            }
        }
        internal override void OnReportFooterDrilldown(VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportGroupFooterDrilldownEventArgs drillDownArgs) {
            if (((drillDownArgs.TextBlockExObject != null) && drillDownArgs.TextBlockExObject.IsDrillDownEnabled) && (drillDownArgs.GroupByItem is VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.IRptPriceMatrix)) {
                VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.IRptPriceMatrix priceMatrix = ((VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.IRptPriceMatrix)(drillDownArgs.GroupByItem));
                VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(VALNEVIK.Huxley.UI.API.Base.UIViewType.Item, priceMatrix.GetType(), priceMatrix.ItemId, VALNEVIK.Huxley.UI.API.Base.EditMode.Update, (object[])null) ;
            }
        }
        protected override void SetBaseReportFields() {
            this.ItemCustomList1.Header = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 0).ListName;
            this.ItemCustomList2.Header = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 1).ListName;
            this.ItemCustomList3.Header = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetCustomLabel(1, 2).ListName;
            this.ItemCustomField1.Header = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 0);
            this.ItemCustomField2.Header = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 1);
            this.ItemCustomField3.Header = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(1, 2);
        }
    }
}
