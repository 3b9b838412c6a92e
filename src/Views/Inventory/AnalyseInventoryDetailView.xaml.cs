/*
 * Code-behind for an inventory analysis report that groups rows by item and by location, shows
 * Committed, OnOrder and Available totals in group footers, and opens related windows when a cell
 * or group header is clicked. The constructor fixes which groups exist and attaches the footer
 * calculators. When the data context changes, the two groups are put in the order chosen by the
 * report's GroupBy setting, swapping the view's groups, group descriptions and first two sort
 * descriptions together. Footer totals come from a recursive Sum over the collection view's
 * groups. A click is first checked by IsCellDrilldownEnable, then routed by column name to a
 * window through RFDataViewModelFactory.ShowUIWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    public partial class AnalyseInventoryDetailView : ReportView
    {
        #region Properties

        /// <summary>
        /// Yields null when DataViewModel is unset or of another type; the code below dereferences
        /// it without a check, so it relies on the view always being given this view model type.
        /// </summary>
        private AnalyseInventoryDetailDataViewModel AnalyseInventoryDataViewModel
        {
            get { return DataViewModel as AnalyseInventoryDetailDataViewModel; }
        }

        #endregion

        #region Constuctors

        public AnalyseInventoryDetailView()
        {
            InitializeComponent();
            
            // With a single location the location group is dropped and only item grouping remains.
            // With several locations, the outer group's footer is hidden so totals appear only on
            // the inner group, the same footer rule SwapGroup applies after reordering.
            if (!RFDataViewModelFactory.IsMultipleLocations)
            {
                Groups.Remove(grpLocation);
            }
            else
            {
               Groups[0].GroupFooterVisiblity = Visibility.Collapsed;
            }

            // The same three handlers serve both the item and the location footer rows, because
            // each one sums over whatever group arrives in e.Group.
            itemCommittedTotal.Calc +=new GroupFooterTextCalcEventHandler(GetTotalOfCommited);
            itemOnOrderTotal.Calc += new GroupFooterTextCalcEventHandler(OnOrderTotal_Calc);
            itemAvailableTotal.Calc += new GroupFooterTextCalcEventHandler(AvailableTotal_Calc);

            locationCommittedTotal.Calc +=new GroupFooterTextCalcEventHandler(GetTotalOfCommited);
            locationOnOrderTotal.Calc +=new GroupFooterTextCalcEventHandler(OnOrderTotal_Calc);
            locationAvailableTotal.Calc += new GroupFooterTextCalcEventHandler(AvailableTotal_Calc);
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Reorders the two groups to match the GroupBy choice of the newly supplied report
        /// properties; base handling runs first so the new data context and view model are in
        /// place.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            var reportViewProperties = AnalyseInventoryDataViewModel.ReportDataViewProperties as AnalyseInventoryDetailDataViewProperties;
            // Needs at least two groups, which is only the multi-location case; with one group
            // there is nothing to reorder, and properties of another type also skip the
            // reordering.
            if (this.Groups != null && this.Groups.Count() > 1 && reportViewProperties != null)
            {
                // Grouping by Item puts the item group outermost; any other option puts the
                // location group outermost. A swap happens only when the current outer group is
                // the wrong one, so running this again on a new data context causes no double
                // swap.
                if (reportViewProperties.GroupBy == ItemGroupBy.Item)
                {
                    if (this.Groups[0].PropertyName == "Location")
                    {
                        this.SwapGroup();
                    }
                }
                else
                {
                    if (this.Groups[0].PropertyName == "Item")
                    {
                        this.SwapGroup();
                    }
                }

                // Runs whether or not a swap happened, so group styles follow the current order.
                this.UpdateGroupStyles(false);
            }
        }

        /// <summary>
        /// Column headers for the three item custom lists and three custom fields take their text
        /// from the configured labels at indices 0 to 2.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            ItemCustomList1.Header = RFDataViewModelFactory.GetCustomLabel((int)CustomLabelType.ItemCustomLists, 0).ListName;
            ItemCustomList2.Header = RFDataViewModelFactory.GetCustomLabel((int)CustomLabelType.ItemCustomLists, 1).ListName;
            ItemCustomList3.Header = RFDataViewModelFactory.GetCustomLabel((int)CustomLabelType.ItemCustomLists, 2).ListName;
            ItemCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel((int)CustomLabelType.ItemCustomLists, 0);
            ItemCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel((int)CustomLabelType.ItemCustomLists, 1);
            ItemCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel((int)CustomLabelType.ItemCustomLists, 2);
        }

        /// <summary>
        /// Precondition: at least two groups and at least two sort descriptions on the collection
        /// view, otherwise the index accesses throw ArgumentOutOfRangeException. The swap keeps
        /// three things in step: the report's group list, the footer rule (outer collapsed, inner
        /// visible) and the collection view's grouping and sorting.
        /// </summary>
        private void SwapGroup()
        {
            //Components swap
            ReportGroup temp = this.Groups[0];
            // Plain three-step exchange through temp; the groups themselves are later added as
            // group descriptions, so their order here becomes the nesting order of the data.
            this.Groups[0] = this.Groups[1];
            this.Groups[1] = temp;

            //Hide/Show group footer
            this.Groups[0].GroupFooterVisiblity = Visibility.Collapsed;
            // After the swap the new inner group shows its footer totals and the new outer one
            // hides them.
            this.Groups[1].GroupFooterVisiblity = Visibility.Visible;

            //Data Collection swap
            using (this.ReportDataListView.Items.DeferRefresh())
            {
                // Inside DeferRefresh the view regroups and resorts once, when the using block
                // ends, instead of after each Clear, Add and sort change. The descriptions are
                // cleared and re-added in the new order because nesting follows their position.
                this.AnalyseInventoryDataViewModel.DataCollectionView.GroupDescriptions.Clear();
                foreach (var group in this.Groups)
                {
                    this.AnalyseInventoryDataViewModel.DataCollectionView.GroupDescriptions.Add(group);
                }

                // The first two sort keys are exchanged so rows are sorted by the outer group's
                // key first and the inner group's key second, matching the new grouping.
                var tempSort = this.AnalyseInventoryDataViewModel.DataCollectionView.SortDescriptions[0];
                this.AnalyseInventoryDataViewModel.DataCollectionView.SortDescriptions[0] = this.AnalyseInventoryDataViewModel.DataCollectionView.SortDescriptions[1];
                this.AnalyseInventoryDataViewModel.DataCollectionView.SortDescriptions[1] = tempSort;
            }
        }

        #region Custom Footer Calc Event
        /// <summary>
        /// The Available footer shows the Available value of the last row in each innermost group,
        /// not a running total; see Sum.
        /// </summary>
        void AvailableTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var result = this.Sum(e.Group, "Available");
            e.CalculationOutput = result;
        }

        /// <summary>
        /// Footer total of OnOrder across every row in the group, including rows in nested
        /// subgroups.
        /// </summary>
        void OnOrderTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var result = this.Sum(e.Group, "OnOrder");
            e.CalculationOutput = result;
        }

        /// <summary>
        /// Footer total of Committed across every row in the group, including rows in nested
        /// subgroups.
        /// </summary>
        void GetTotalOfCommited(object sender, GroupFooterTextCalcEventArgs e)
        {
            var result = this.Sum(e.Group, "Committed");
            e.CalculationOutput = result;
        }

        /// <summary>
        /// Walks a group recursively. Subgroups add their own results, and row fields are added per
        /// row, except Available, which takes the last row's value. A null or empty group, or an
        /// unknown field name, gives 0, and items that are neither groups nor report rows add
        /// nothing.
        /// </summary>
        private double Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            double sumResult = 0;
            foreach (var ele in group.Items)
            {
                if (ele is CollectionViewGroup)
                {
                    // Recursion adds each subgroup's result, so an outer group's total covers all
                    // its inner groups. Example with Available: subgroups whose last rows hold 4
                    // and 9 give 13.
                    sumResult += this.Sum(ele as CollectionViewGroup, fieldName);
                }
                else
                {
                    if (ele is RFAnalyseInventoryDetailDataModel)
                    {
                        if (fieldName == "Available")
                        {
                            // Available is a balance, so the last row of the group is taken and
                            // the loop stops at the first row. Example: rows with Available 10, 7
                            // and 4 give 4. Cast requires every item in this group to be a report
                            // row.
                            sumResult = (group.Items.Cast<RFAnalyseInventoryDetailDataModel>()).Last().Available;
                            break;
                        }
                        else if (fieldName == "OnOrder")
                        {
                            // Example: rows with OnOrder 5, 0 and 3 give 8.
                            sumResult += (ele as RFAnalyseInventoryDetailDataModel).OnOrder;
                        }
                        else if (fieldName == "OnHand")
                        {
                            // OnHand has no footer handler attached in this view, but Sum still
                            // supports it.
                            sumResult += (ele as RFAnalyseInventoryDetailDataModel).OnHand;
                        }
                        else if (fieldName == "Committed")
                        {
                            sumResult += (ele as RFAnalyseInventoryDetailDataModel).Committed;
                        }
                    }
                }
            }

            return sumResult;
        }
        #endregion

        #region Drilldown
        /// <summary>
        /// Decides whether a clicked cell is clickable. Non-report objects and unknown columns give
        /// false. Quantity, item and ID columns are always enabled, text columns only when
        /// non-empty, dates only when set, and Job columns only when a Job exists.
        /// OnReportDrilldown re-checks this, so a column added here also needs a case there.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var rfDataModel = dataModel as RFAnalyseInventoryDetailDataModel;

            if (rfDataModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "Autobuild":
                    return true;
                    
                case "Committed":
                    return true;
                    
                case "Available":
                    return true;

                case "OnOrder":
                    return true;

                case "OnHand":
                    return true;

                case "Contact":
                    // Contact, Phone, Fax and Note open the card for CardId, so each is clickable
                    // only when the row has that value.
                    return !String.IsNullOrEmpty(rfDataModel.Contact);

                case "Phone":
                    return !String.IsNullOrEmpty(rfDataModel.Phone);

                case "Fax":
                    return !String.IsNullOrEmpty(rfDataModel.Fax);

                case "Note":
                    return !String.IsNullOrEmpty(rfDataModel.Note);

                case "Terms":
                    return !String.IsNullOrEmpty(rfDataModel.Terms);

                case "ItemNumber":
                    return true;

                case "ItemName":
                    return true;

                case "ItemDescription":
                    return !String.IsNullOrEmpty(rfDataModel.ItemDescription);

                case "CustomList1":
                    return !String.IsNullOrEmpty(rfDataModel.CustomList1);

                case "CustomList2":
                    return !String.IsNullOrEmpty(rfDataModel.CustomList2);

                case "CustomList3":
                    return !String.IsNullOrEmpty(rfDataModel.CustomList3);

                case "CustomField1":
                    return !String.IsNullOrEmpty(rfDataModel.CustomField1);

                case "CustomField2":
                    return !String.IsNullOrEmpty(rfDataModel.CustomField2);

                case "CustomField3":
                    return !String.IsNullOrEmpty(rfDataModel.CustomField3);

                case "LocationIdentifier":
                    return !String.IsNullOrEmpty(rfDataModel.LocationIdentifier);

                case "LocationName":
                    return !String.IsNullOrEmpty(rfDataModel.LocationName);

                case "IDNumber":
                    return true;

                case "Name":
                    return !String.IsNullOrEmpty(rfDataModel.Name);

                case "DateOrdered":
                    // Both date checks are against null, so these properties are presumably
                    // nullable dates; an unset date disables the order link.
                    return (rfDataModel.DateOrdered != null);

                case "DatePromised":
                    return (rfDataModel.DatePromised != null);

                case "Category":
                    return !String.IsNullOrEmpty(rfDataModel.Category);

                case "Job.PercentCompleted":
                    // Job.PercentCompleted needs only a Job, not a non-empty value, since it is
                    // opened by the job's Id.
                    return (rfDataModel.Job != null);

                case "StatusText":
                    return !String.IsNullOrEmpty(rfDataModel.StatusText);

                case "Reimbursable":
                    return !String.IsNullOrEmpty(rfDataModel.Reimbursable);

                case "Job.Identifier":
                    // Each Job.* check tests Job for null first, so rows without a job never throw
                    // here.
                    return (rfDataModel.Job == null)? false:!String.IsNullOrEmpty(rfDataModel.Job.Identifier);

                case "Job.SubJobOf":
                    return (rfDataModel.Job == null)? false:!String.IsNullOrEmpty(rfDataModel.Job.SubJobOf);

                case "Job.Name":
                    return (rfDataModel.Job == null)? false:!String.IsNullOrEmpty(rfDataModel.Job.Name);

                case "Job.Description":
                    return (rfDataModel.Job == null)? false:!String.IsNullOrEmpty(rfDataModel.Job.Description);

                case "Job.Contact":
                    return (rfDataModel.Job == null)? false:!String.IsNullOrEmpty(rfDataModel.Job.Contact);

                case "Job.Manager":
                    return (rfDataModel.Job == null)? false:!String.IsNullOrEmpty(rfDataModel.Job.Manager);

                case "Job.LinkedCustomerName":
                    return (rfDataModel.Job == null)? false:!String.IsNullOrEmpty(rfDataModel.Job.LinkedCustomerName);

                case "Job.StartDate":
                    return (rfDataModel.Job == null)? false:rfDataModel.Job.StartDate != null;

                case "Job.EndDate":
                    return (rfDataModel.Job == null)? false:rfDataModel.Job.EndDate != null;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Handles two kinds of click. A data-record click opens a window chosen by column. A
        /// group-header click opens the item detail view. The two checks use different
        /// DrilldownType values, so at most one branch runs per call.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord 
                && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string columnName = string.Empty;
                RFAnalyseInventoryDetailDataModel dataContext;
                // Nothing opens when the column name and row model cannot be resolved from the
                // click.
                if (!GetDrilldownCellDetails(drillDownArgs as ReportDataRecordDrilldownEventArgs, out columnName, out dataContext))
                {
                    return;
                }

                // Repeats the enable check, so a click on an empty or disabled cell is ignored
                // even if the UI raised it.
                if (!IsCellDrilldownEnable(columnName, dataContext))
                {
                    return;
                }

                // Defaults used by the item cases and the default branch: item detail view, the
                // row's own type and its ItemId.
                UIViewType selectedUIViewType = UIViewType.InventoryItemDetailView;
                object[] uiConstructParas = null;
                Type selectedType = dataContext.GetType();
                int selectedId = dataContext.ItemId;

                switch (columnName)
                {
                    // Item number, name and location identifier open the item detail view on its
                    // AsInventoryCard page.
                    case "ItemNumber":
                    case "ItemName":
                    case "LocationIdentifier":
                        selectedUIViewType = UIViewType.InventoryItemDetailView;
                        var item = InventoryItemDetailType.AsInventoryCard;
                        uiConstructParas = new object[] { item };
                        RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, selectedId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas);
                        break;

                    // Description and custom list or field columns open the same item view on the
                    // AsNameDescriptionCustomLists page.
                    case "ItemDescription":
                    case "CustomList1":
                    case "CustomList2":
                    case "CustomList3":
                    case "CustomField1":
                    case "CustomField2":
                    case "CustomField3":
                        selectedUIViewType = UIViewType.InventoryItemDetailView;
                        var itemDetail = InventoryItemDetailType.AsNameDescriptionCustomLists;
                        uiConstructParas = new object[] { itemDetail };
                        RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, selectedId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas); 
                        break;

                    // Autobuild opens the item view on its AsDetails page.
                    case "Autobuild":
                        selectedUIViewType = UIViewType.InventoryItemDetailView;
                        var landedCost = InventoryItemDetailType.AsDetails;
                        uiConstructParas = new object[] { landedCost };
                        RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, selectedId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas);
                        break;
                    case "IDNumber":
                    case "Category":
                    case "DateOrdered":
                    case "DatePromised":
                    case "Committed":
                    case "Available":
                    case "Name":
                    case "OnOrder":
                    case "OnHand":
                    case "Terms":
                    case "Job.Identifier":
                        // Order-related columns open the order behind the row by OrderId, not
                        // ItemId. OrderType 0 selects the purchase order form and 1 the sale order
                        // form. For any other value the defaults from above stay in place but
                        // OrderId is still passed.
                        switch (dataContext.OrderType)
                        {
                            // purchase order
                            case 0:
                                selectedUIViewType = UIViewType.EnterPurchasesFormView;
                                selectedType = typeof(IPurchaseOrder);
                                EnterPurchasesFormType purchasesType = EnterPurchasesFormType.PurchaseOrders;
                                uiConstructParas = new object[] { purchasesType };
                                break;

                            // sales order
                            case 1:
                                selectedUIViewType = UIViewType.EnterSalesFormView;
                                selectedType = typeof(ISaleOrder);
                                EnterSalesFormType salesType = EnterSalesFormType.SaleOrders;
                                uiConstructParas = new object[] { salesType };
                                break;
                        }
                        RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, dataContext.OrderId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas);
                        break;
                    // Contact, Phone and Fax open the card window for CardId on its Contact page.
                    // CardType comes first in the parameters, and selectedType stays the row type.
                    case "Contact":
                    case "Phone":
                    case "Fax":
                        selectedUIViewType = UIViewType.UICard;
                        selectedId = dataContext.CardId;
                        uiConstructParas = new object[] { dataContext.CardType, CardDetailType.Contact};
                        RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, selectedId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas);
                        break;
                    // Note opens the same card window on its NotesAndPassword page.
                    case "Note":
                        selectedUIViewType = UIViewType.UICard;
                        selectedId = dataContext.CardId;
                        uiConstructParas = new object[] { dataContext.CardType, CardDetailType.NotesAndPassword };
                        RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, selectedId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas);
                        break;
                    // Job columns open the job detail view, using the job's Id read through
                    // IEntity and no page parameter.
                    case "StatusText":
                    case "Job.Name":
                    case "Job.Description":
                    case "Job.Contact":
                    case "Job.EndDate":
                    case "Job.Manager":
                    case "Job.SubJobOf":
                    case "Reimbursable":
                    case "Job.PercentCompleted":
                    case "Job.StartDate":
                    case "Job.LinkedCustomerName":
                        selectedUIViewType = UIViewType.JobDetailView;
                        // Here Job is dereferenced directly; the enable check guarantees a
                        // non-null Job only for the Job.* columns.
                        selectedId = ((IEntity)(dataContext.Job)).Id;
                        RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, selectedId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas);
                        break;
                    // LocationName opens the location window for the row's LocationId.
                    case "LocationName":
                        //show location window
                        selectedUIViewType = UIViewType.LocationView;
                        selectedId = dataContext.LocationId;
                        RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, selectedId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas);
                        break;
                    default:
                        RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, selectedId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas);
                        break;
                }
            }

            //drilldown from group header
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader 
                && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // For a group header the helper supplies a representative row model. The item
                // detail view then opens for its ItemId with no page parameter, whichever group
                // level was clicked.
                RFAnalyseInventoryDetailDataModel groupDataModel;

                if (!this.GetDrilldownGroupHeader(drillDownArgs as ReportGroupHeaderDrilldownEventArgs, out groupDataModel))
                {
                    return;
                }
                var selectedUIViewType = UIViewType.InventoryItemDetailView;
                object[] uiConstructParas = null;
                Type selectedType = groupDataModel.GetType();
                int selectedId = groupDataModel.ItemId;
                RFDataViewModelFactory.ShowUIWindow(selectedUIViewType, selectedType, selectedId, VALNEVIK.Huxley.UI.API.Base.EditMode.Data, uiConstructParas);
            }
        }

        #endregion
        #endregion
    }
}
