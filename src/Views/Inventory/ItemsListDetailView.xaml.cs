/*
 * Code-behind for the items list detail report, which nests rows in two groups, items and
 * locations, and turns clicks on cells and group headers into edit or view windows. The
 * constructor drops the location level when there is only one location. When the data context
 * changes later, the GroupBy setting in the report properties decides which level is outer.
 * Data-row drill-downs open the item card. Group-header drill-downs choose a window from the type
 * of the header's grouping object and, for supplier headers, from the name of the clicked text
 * block. SetBaseReportFields labels the custom list and custom field columns from the factory's
 * configured labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.UI.API.Base; using VALNEVIK.Huxley.API.Entities; using VALNEVIK.Huxley.RF.Core.Presentation.Controls; using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory; using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location; using VALNEVIK.Huxley.RF.Data.Models.DataModelsService; using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory; using VALNEVIK.Huxley.RF.Reports.Views.Base; using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents; using VALNEVIK.Huxley.RF.Resources.Utilities; using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    /// <summary>
    /// Interaction logic for ItemsListDetailView.xaml
    /// </summary>
    public partial class ItemsListDetailView : ReportView
    {
        #region Properties

        /// <summary>
        /// This is null when DataViewModel is not an ItemsListDetailDataViewModel, because the
        /// as-cast yields null instead of throwing.
        /// </summary>
        private ItemsListDetailDataViewModel ItemListDataViewModel
        {
            get { return this.DataViewModel as ItemsListDetailDataViewModel; }

        }

        #endregion

        #region Constructor

        public ItemsListDetailView()
        {
            this.InitializeComponent();
            // With a single location there is no location level. The second group is repointed to
            // Item and the first is removed, leaving one item group. OnViewDataContextChanged then
            // sees only one group and skips regrouping.
            if (!RFDataViewModelFactory.IsMultipleLocations)
            {
                Groups[1].PropertyName = "Item";
                Groups.Remove(Groups[0]);
            }
        }

        #endregion

        #region Overridden Methods


        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var model = dataModel as RFItemsListDetailDataModel;
            if (model == null)
                return false;

            // On an RFItemsListDetailDataModel row any non-blank column is drillable; rows of
            // other model types never are.
            return !columnName.IsBlank();
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string cellPropertyName = string.Empty;
                RFItemsListDetailDataModel dataModel = null;
                // When GetDrilldownCellDetails returns false there is no row to open. Every
                // drillable column opens the same item card, so the column name is not used
                // afterwards.
                if (!this.GetDrilldownCellDetails(drillDownArgs, out cellPropertyName, out dataModel))
                    return;

                RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemCard, typeof(IItem), dataModel.ItemId, EditMode.Edit);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                RFItemsListDetailDataModel header = null;
                var groupHeaderDrillDownArg = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                // The header model supplies the location, item or supplier id. The runtime type of
                // GroupByItem, not the header, decides which window opens.
                if (!this.GetDrilldownGroupHeader(drillDownArgs, out header))
                    return;

                if (groupHeaderDrillDownArg == null)
                {
                    return;
                }

                if (groupHeaderDrillDownArg.GroupByItem is RFLocationDataModel)
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.Location, typeof(ILocation), header.LocationId, EditMode.Edit);
                }
                else if (groupHeaderDrillDownArg.GroupByItem is RFItemSummaryDataModel)
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemCard, typeof(IItem), header.ItemId, EditMode.Edit);
                }
                else if (groupHeaderDrillDownArg.GroupByItem is RFItemSupplierDataModel)
                {
                    // we must be interested only on Qty. On Hand and Current Value
                    var sender = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;
                    // Only an RFTextBlock with drill-down enabled can open a window here; any
                    // other sender is ignored.
                    if (sender == null || !sender.IsDrillDownEnabled)
                    {
                        return;
                    }

                    if (sender.Name == "QuantityOnHand" || sender.Name == "CurrentValue")
                    {
                        // Quantity and value open the price editor in View mode, while every other
                        // drill-down here opens its window in Edit mode.
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.PriceEditor, typeof(IItem), header.ItemId, EditMode.View);
                    }
                    else if (sender.Name == "SupplierCompanyName" || sender.Name == "SupplierItemNumber")
                    {
                        // A header without a supplier passes id 0 to the supplier card.
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.SupplierCard, typeof(ISupplier), (header.SupplierId.HasValue ? header.SupplierId.Value : 0), EditMode.Edit);
                    }
                }    
            }            
        }

        protected override void SetBaseReportFields()
        {
            // The first argument stays 1 for all six headers; the second runs 0 to 2, matching the
            // three list columns and the three field columns in order.
            this.ItemCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(1, 0).ListName;
            this.ItemCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(1, 1).ListName;
            this.ItemCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(1, 2).ListName;
            this.ItemCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 0);
            this.ItemCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 1);
            this.ItemCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 2);
        }

        protected override void OnViewDataContextChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            // ItemListDataViewModel is used without a null check, so the new data context must
            // already supply an ItemsListDetailDataViewModel.
            var reportProperties = (this.ItemListDataViewModel.ReportDataViewProperties as ItemsListDetailDataViewProperties);
            // Regrouping needs at least two levels. After the single-location case in the
            // constructor only one remains, so this block is skipped.
            if (this.Groups != null && this.Groups.Count() > 1 && reportProperties != null)
            {
                switch (reportProperties.GroupBy)
                {
                    // Item nests locations under items; every other GroupBy value nests items
                    // under locations.
                    case ItemGroupBy.Item:
                        Groups[0].PropertyName = "Item";
                        Groups[1].PropertyName = "Location";
                        break;
                    default:
                        Groups[0].PropertyName = "Location";
                        Groups[1].PropertyName = "Item";
                        break;
                }
                //update the ReportGroupStyle
                this.UpdateGroupStyles(false);
            }
        }
        #endregion
    }
}
