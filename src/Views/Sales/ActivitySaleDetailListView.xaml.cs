/*
 * Code-behind for a report view that lists activity sale detail rows grouped by activity and then
 * by customer card. The constructor wires footer calculation handlers, and those handlers derive
 * each footer's label, quantity total and currency total by walking the grouped collection view.
 * Clicking a populated cell opens the related sale record in view-only mode through
 * RFDataViewModelFactory. Clicking an activity group header opens that activity's details.
 * IsCellDrilldownEnable and OnReportDrilldown apply the same per-column emptiness rules, so a cell
 * marked as clickable is one that the drilldown will act on. When the data context changes, the
 * view-properties object decides whether the customer group's header and footer are shown.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for ActivitySaleDetailListView.xaml
    /// </summary>
    public partial class ActivitySaleDetailListView : ReportView
    {
        #region Constructor

        /// <summary>
        /// Builds the view. InitializeComponent has to run first, because every named element used
        /// afterwards (ReportDataListView, the column headers and the footer text elements) is
        /// created by it and would be null before.
        /// </summary>
        public ActivitySaleDetailListView()
        {
            InitializeComponent();

            this.ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            // Localised headers are applied once, straight after the XAML columns exist, and
            // replace the XAML headers only where a translation is found.
            InitializeReportColumnHeaders();

            // Each group level has its own label handler, because the item (activity) group and
            // the card (customer) group nest models at different depths.
            Item_Text.Calc += Item_Text_Calc;
            Card_Text.Calc += Card_Text_Calc;

            // The item and card footers share the same total handlers. Sum recurses through nested
            // groups, so one routine gives correct totals at either depth.
            Item_QtyTotal.Calc += QtyTotal_Calc;
            Item_AmtTotal.Calc += AmtTotal_Calc;
            
            Card_QtyTotal.Calc += QtyTotal_Calc;
            Card_AmtTotal.Calc += AmtTotal_Calc;
        }

        #endregion

        #region Event Handlers

        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var _model = e.Row.Item;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Looks up four localised header strings and overwrites the matching column header only
        /// when the lookup returns a non-empty string. A missing or empty translation leaves the
        /// header defined in XAML.
        /// </summary>
        private void InitializeReportColumnHeaders()
        {
            // The tax code header is resolved by resource key, so it reads in the current
            // localisation.
            string _taxString = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCode_String");
            if (!string.IsNullOrEmpty(_taxString))
            {
                taxColumn.Header = _taxString;
            }

            string _amtString = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxAmount");
            if (!string.IsNullOrEmpty(_amtString))
            {
                taxAmtColumn.Header = _amtString;
            }

            string _idString = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
            if (!string.IsNullOrEmpty(_idString))
            {
                taxIdColumn.Header = _idString;
            }

            // Freight tax amount follows the same rule as the other three: an empty result keeps
            // the existing header text.
            string _freightTaxAmtString = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxAmount");
            if (!string.IsNullOrEmpty(_freightTaxAmtString))
            {
                freightTaxAmtColumn.Header = _freightTaxAmtString;
            }
        }

        /// <summary>
        /// Produces the label for an activity group footer. The activity group holds customer
        /// subgroups rather than rows, so the model is taken from the first row of the first
        /// subgroup.
        /// </summary>
        private void Item_Text_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A null or empty group sets no output, so the footer keeps whatever CalculationOutput
            // it already had.
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // If the first child is not a CollectionViewGroup, the cast gives null and the method
            // returns without setting text.
            CollectionViewGroup _allGroup = e.Group.Items[0] as CollectionViewGroup;
            if (_allGroup == null || _allGroup.Items.Count == 0)
                return;

            RFActivitySaleDetailDataModel _model = _allGroup.Items[0] as RFActivitySaleDetailDataModel;
            if (_model != null)
            {
                // The label is built from the activity name. An activity named Consulting, for
                // example, gives "Consulting Total:".
                e.CalculationOutput = string.Format("{0} Total:", _model.Activity.Name);   
            }
        }

        /// <summary>
        /// Produces the label for a customer card group footer. This group is the innermost level,
        /// so its first item is a row model and no subgroup needs unwrapping.
        /// </summary>
        private void Card_Text_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            RFActivitySaleDetailDataModel _model = e.Group.Items[0] as RFActivitySaleDetailDataModel;
            if (_model != null)
            {
                // Any row in the card group belongs to the same customer, so the first row's
                // Customer.CardName labels the whole group, for example "Smith Ltd Total:".
                e.CalculationOutput = string.Format("{0} Total:", _model.Customer.CardName);
            }
        }

        /// <summary>
        /// Sets the quantity footer from the recursive sum of Line.UnitCount. The value is
        /// formatted by QuantityConverter.Convert.
        /// </summary>
        private void QtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var _totalSum = Sum(e.Group, "LineQuantity");
            // A total of exactly zero leaves CalculationOutput unset, so an all-zero group shows
            // no formatted quantity. Negative totals are still formatted.
            if (_totalSum != 0)
            {
                e.CalculationOutput = VALNEVIK.Huxley.RF.Core.Services.Data.QuantityConverter.Convert(_totalSum);
            }
        }

        /// <summary>
        /// Sets the amount footer from the recursive sum of Line.Amount, formatted with the
        /// standard "c" currency format of the current culture.
        /// </summary>
        private void AmtTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var _totalSum = Sum(e.Group, "LineAmount");
            // As with quantity, a zero total writes nothing. Something like -12.50 is still
            // formatted as a currency value.
            if (_totalSum != 0)
            {
                e.CalculationOutput = _totalSum.ToString("c");
            }
        }

        /// <summary>
        /// Adds up one numeric field over every row under a group, descending into nested
        /// CollectionViewGroups at any depth. Only the names "LineAmount" and "LineQuantity" are
        /// recognised; any other name adds nothing and yields 0. A null or empty group also yields
        /// 0.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0.0M;
            }

            decimal _value = 0.0M;

            // Items may mix subgroups and row models. Subgroups contribute their own recursive
            // sums, and items of any other type are skipped.
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    // Recursion is what lets the same routine total an activity group. For
                    // example, subgroup A with amounts 10.50 and 4.25 and subgroup B with 3.00
                    // gives 14.75 + 3.00 = 17.75.
                    _value += Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFActivitySaleDetailDataModel)
                {
                    if (fieldName == "LineAmount")
                    {
                        // Line.Amount is added as is, so credit rows with negative amounts reduce
                        // the total.
                        _value += (item as RFActivitySaleDetailDataModel).Line.Amount;
                    }
                    else if (fieldName == "LineQuantity")
                    {
                        // UnitCount is nullable, and a null count is treated as 0. Rows 2, null
                        // and 5 therefore sum to 7.
                        _value += (item as RFActivitySaleDetailDataModel).Line.UnitCount ?? 0;
                    }
                }
            }

            return _value;
        }

        #region Drilldown

        /// <summary>
        /// Handles clicks in the report. A data-record click on a recognised, populated column
        /// opens the sale in view-only mode, with the window type chosen by sale status. A
        /// group-header click on an activity group opens that activity's details. Any other click
        /// does nothing.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Both the drilldown type and the concrete argument type must match before the cell
            // details are read.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                // These initial values are placeholders. Both are replaced through the out
                // parameters of GetDrilldownCellDetails.
                RFActivitySaleDetailDataModel _saleSummaryModel = null;
                string _propName = string.Empty;
                // When the cell details cannot be resolved into a property path and a row model,
                // the click is ignored.
                if (!GetDrilldownCellDetails(drillDownArgs, out _propName, out _saleSummaryModel))
                {
                    return;
                }

                // The row's RecordId is the identifier passed to the window that opens. Every
                // accepted column opens the same record, whichever cell was clicked.
                object _modelId = _saleSummaryModel.RecordId;

                // These defaults are replaced only inside the recognised-column branch.
                // _overridenEditModeParams is never assigned and is passed on as null.
                UIViewType _uiViewType = UIViewType.None;
                Type _interfaceType = null;
                object[] _overridenEditModeParams = null;

                // The switch key is the bound property path of the clicked column. This case list
                // and the guards below match IsCellDrilldownEnable one for one, so a column added
                // to one should be added to the other to keep the enabled state and the action in
                // agreement.
                switch (_propName)
                {
                    case "EventId":
                    case "Comment":
                    case "Freight":
                    case "DateOccurred":
                    case "DatePromised":
                    case "Address3.Fax":
                    case "Address4.Fax":
                    case "Address5.Fax":
                    case "Line.TaxCode":
                    case "Status":
                    case "Term":
                    case "Memo":
                    case "CreditLimit":
                    case "TaxIdNumber":
                    case "Line.Amount":
                    case "AppliedAmount":
                    case "ShipToAddress":
                    case "Activity.Rate":
                    case "Line.Job.Name":
                    case "BalanceDue":
                    case "FreightTaxAmount":
                    case "Address3.Address":
                    case "Address4.Address":
                    case "Address5.Address":
                    case "Line.Description":
                    case "Line.Job.Contact":
                    case "Line.Job.EndDate":
                    case "Line.Job.Manager":
                    case "ShippingMethod.Description":
                    case "ReferralSource.Description":
                    case "BillingAddress.ContactName":
                    case "Category.CategoryNumber":
                    case "ShippingAddress.Address":
                    case "SalePerson.CardName":
                    case "ShippingAddress.Fax":
                    case "Line.Job.Identifier":
                    case "Line.Job.StatusText":
                    case "Customer.CardID":
                    case "Address3.Phone1":
                    case "Address3.Phone2":
                    case "Address3.Phone3":
                    case "Address4.Phone1":
                    case "Address4.Phone2":
                    case "Address4.Phone3":
                    case "Address5.Phone1":
                    case "Address5.Phone2":
                    case "Address5.Phone3":
                    case "Customer.CardName":
                    case "Line.Job.SubJobOf":
                    case "Customer.Notes":
                    case "Line.UnitCount":
                    case "Line.TaxAmount":
                    case "BillingAddress.Address":
                    case "ShippingAddress.Phone1":
                    case "ShippingAddress.Phone2":
                    case "ShippingAddress.Phone3":
                    case "BillingAddress.Phone1":
                    case "Line.Job.Reimbursable":
                    case "ShippingAddress.ContactName":
                    case "Line.Job.LinkedCustomerName":
                    case "Address3.ContactName":
                    case "Address4.ContactName":
                    case "Address5.ContactName":
                    case "Line.Job.Description":
                    case "Activity.UnitDescription":
                    case "Line.Date":
                    case "Line.Job.PercentCompleted":
                    case "Line.Job.StartDate":

                        // Check for Customer info first
                        if (_propName == "Customer.CardName" && (!_saleSummaryModel.CustomerId.HasValue || string.IsNullOrEmpty(_saleSummaryModel.Customer.CardName)))
                        {
                            // Customer-based paths are checked against CustomerId first. The
                            // short-circuit means Customer is only dereferenced once an id is
                            // present.
                            return;
                        }
                        else if (_propName == "Customer.CardID" && (!_saleSummaryModel.CustomerId.HasValue || string.IsNullOrEmpty(_saleSummaryModel.Customer.CardID)))
                        {
                            return;
                        }
                        else if (_propName == "Customer.Notes" && (!_saleSummaryModel.CustomerId.HasValue || string.IsNullOrEmpty(_saleSummaryModel.Customer.Notes)))
                        {
                            return;
                        }
                        else if (_propName == "Term" && !_saleSummaryModel.TermId.HasValue)
                        {
                            // Term is tested through TermId rather than through a displayed value.
                            // A sale with no term id does nothing when clicked.
                            return;
                        }
                        else if (_propName == "TaxIdNumber" && string.IsNullOrEmpty(_saleSummaryModel.TaxIdNumber))
                        {
                            return;
                        }
                        else if (_propName == "Memo" && string.IsNullOrEmpty(_saleSummaryModel.Memo))
                        {
                            return;
                        }
                        else if (_propName == "Comment" && string.IsNullOrEmpty(_saleSummaryModel.Comment))
                        {
                            return;
                        }
                        else if (_propName == "ShipToAddress" && string.IsNullOrEmpty(_saleSummaryModel.ShipToAddress))
                        {
                            return;
                        }
                        else if (_propName == "DatePromised" && !_saleSummaryModel.DatePromised.HasValue)
                        {
                            // Nullable dates count as empty when they have no value, so an unset
                            // promised date blocks the drilldown.
                            return;
                        }
                        else if (_propName == "BillingAddress.Address" && (_saleSummaryModel.BillingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.BillingAddress.Address)))
                        {
                            // Address-based paths treat a missing address object and an empty
                            // field the same way: both make the click a no-op.
                            return;
                        }
                        else if (_propName == "BillingAddress.Phone1" && (_saleSummaryModel.BillingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.BillingAddress.Phone1)))
                        {
                            return;
                        }
                        else if (_propName == "BillingAddress.ContactName" && (_saleSummaryModel.BillingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.BillingAddress.ContactName)))
                        {
                            return;
                        }
                        else if (_propName == "ShippingAddress.Address" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Address)))
                        {
                            return;
                        }
                        else if (_propName == "ShippingAddress.Phone1" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Phone1)))
                        {
                            return;
                        }
                        else if (_propName == "ShippingAddress.Phone2" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Phone2)))
                        {
                            return;
                        }
                        else if (_propName == "ShippingAddress.Phone3" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Phone3)))
                        {
                            return;
                        }
                        else if (_propName == "ShippingAddress.Fax" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Fax)))
                        {
                            return;
                        }
                        else if (_propName == "ShippingAddress.ContactName" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.ContactName)))
                        {
                            return;
                        }
                        else if (_propName == "Address3.Address" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Address)))
                        {
                            // Address3, Address4 and Address5 follow the same pattern for Address,
                            // Phone1 to Phone3, Fax and ContactName.
                            return;
                        }
                        else if (_propName == "Address3.Phone1" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Phone1)))
                        {
                            return;
                        }
                        else if (_propName == "Address3.Phone2" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Phone2)))
                        {
                            return;
                        }
                        else if (_propName == "Address3.Phone3" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Phone3)))
                        {
                            return;
                        }
                        else if (_propName == "Address3.Fax" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Fax)))
                        {
                            return;
                        }
                        else if (_propName == "Address3.ContactName" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.ContactName)))
                        {
                            return;
                        }
                        else if (_propName == "Address4.Address" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Address)))
                        {
                            return;
                        }
                        else if (_propName == "Address4.Phone1" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Phone1)))
                        {
                            return;
                        }
                        else if (_propName == "Address4.Phone2" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Phone2)))
                        {
                            return;
                        }
                        else if (_propName == "Address4.Phone3" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Phone3)))
                        {
                            return;
                        }
                        else if (_propName == "Address4.Fax" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Fax)))
                        {
                            return;
                        }
                        else if (_propName == "Address4.ContactName" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.ContactName)))
                        {
                            return;
                        }
                        else if (_propName == "Address5.Address" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Address)))
                        {
                            return;
                        }
                        else if (_propName == "Address5.Phone1" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Phone1)))
                        {
                            return;
                        }
                        else if (_propName == "Address5.Phone2" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Phone2)))
                        {
                            return;
                        }
                        else if (_propName == "Address5.Phone3" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Phone3)))
                        {
                            return;
                        }
                        else if (_propName == "Address5.Fax" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Fax)))
                        {
                            return;
                        }
                        else if (_propName == "Address5.ContactName" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.ContactName)))
                        {
                            return;
                        }
                        else if (_propName == "Line.TaxCode" && string.IsNullOrEmpty(_saleSummaryModel.Line.TaxCode))
                        {
                            // Line is dereferenced here without a null check. Line.* paths
                            // therefore rely on every row having a Line.
                            return;
                        }
                        else if (_propName == "Line.Date" && !_saleSummaryModel.Line.Date.HasValue)
                        {
                            return;
                        }
                        else if (_propName == "Line.Description" && string.IsNullOrEmpty(_saleSummaryModel.Line.Description))
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.Identifier" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Identifier)))
                        {
                            // Job fields require a linked job. Rows without Line.Job never drill
                            // through from job columns.
                            return;
                        }
                        else if (_propName == "Line.Job.SubJobOf" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.SubJobOf)))
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.Name" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Name)))
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.Description" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Description)))
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.Contact" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Contact)))
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.PercentCompleted" && _saleSummaryModel.Line.Job == null)
                        {
                            // PercentCompleted, StatusText and Reimbursable only need the job to
                            // exist. Their values are not inspected, so a zero percentage still
                            // drills through.
                            return;
                        }
                        else if (_propName == "Line.Job.StartDate" && (_saleSummaryModel.Line.Job == null || !_saleSummaryModel.Line.Job.StartDate.HasValue))
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.EndDate" && (_saleSummaryModel.Line.Job == null || !_saleSummaryModel.Line.Job.EndDate.HasValue))
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.Manager" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Manager)))
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.LinkedCustomerName" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.LinkedCustomerName)))
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.StatusText" && _saleSummaryModel.Line.Job == null)
                        {
                            return;
                        }
                        else if (_propName == "Line.Job.Reimbursable" && _saleSummaryModel.Line.Job == null)
                        {
                            return;
                        }
                        else if (_propName == "ShippingMethod.Description" && (_saleSummaryModel.ShippingMethod == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingMethod.Description)))
                        {
                            // The lookup-style fields (shipping method, category, sales person and
                            // referral source) require both the object and its text.
                            return;
                        }
                        else if (_propName == "Category.CategoryNumber" && (_saleSummaryModel.Category == null || string.IsNullOrEmpty(_saleSummaryModel.Category.CategoryNumber)))
                        {
                            return;
                        }
                        else if (_propName == "SalePerson.CardName" && (_saleSummaryModel.SalePerson == null || string.IsNullOrEmpty(_saleSummaryModel.SalePerson.CardName)))
                        {
                            return;
                        }
                        else if (_propName == "ReferralSource.Description" && (_saleSummaryModel.ReferralSource == null || string.IsNullOrEmpty(_saleSummaryModel.ReferralSource.Description)))
                        {
                            return;
                        }

                        // Every accepted column opens the sale invoice list view. Only the
                        // interface type varies, and it is picked by the record's status below.
                        _uiViewType = UIViewType.SaleInvoiceListView;

                        // The status is read through the RFActivitySaleSummaryDataModel type.
                        // Quote-like, order and not-applied statuses map to ISaleEvent, Invoice to
                        // ISaleOrder, and Quote to ISaleQuote.
                        switch (((RFActivitySaleSummaryDataModel)_saleSummaryModel).Status)
                        {
                            case SaleReportStatus.CustomerQuote:
                            case SaleReportStatus.CustomerOrder:
                            case SaleReportStatus.InvoiceNotApplied:
                                _interfaceType = typeof(ISaleEvent);
                                break;
                            case SaleReportStatus.Invoice:
                                _interfaceType = typeof(ISaleOrder);
                                break;
                            // A status not listed in this switch leaves _interfaceType null when
                            // ShowUIWindow is called.
                            case SaleReportStatus.Quote:
                                _interfaceType = typeof(ISaleQuote);
                                break;
                        }

                        break;
                    // Property paths outside the list leave without opening anything.
                    default:
                        return;
                }

                // The record always opens in EditMode.ViewOnly, so drilling from the report never
                // puts the sale into editing.
                RFDataViewModelFactory.ShowUIWindow(_uiViewType, _interfaceType, _modelId, EditMode.ViewOnly, _overridenEditModeParams);

                return;
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // The as-cast is repeated after the is-check, and the null test below still guards
                // it.
                var _groupArgs = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                // Only activity group headers drill through. Customer group headers match no
                // branch and do nothing.
                if (_groupArgs != null && _groupArgs.GroupByItem is RFActivityDataModel)
                {
                    var _model = (RFActivityDataModel) _groupArgs.GroupByItem;
                    // Opens the activity details window in view-only mode, keyed by the activity
                    // model's Id.
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivityDetailsView, typeof(IActivity), _model.Id, EditMode.ViewOnly);
                }
            }
        }   
        #endregion

        /// <summary>
        /// Tells the base report whether a cell should behave as clickable for a given column and
        /// row. Rows that are not RFActivitySaleDetailDataModel are never clickable. Listed columns
        /// are clickable unless their guard finds the value empty or missing, and all other columns
        /// also end at true.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFActivitySaleDetailDataModel _saleSummaryModel = dataModel as RFActivitySaleDetailDataModel;

            // Non-detail items, such as group placeholders or other data types, give false before
            // any column test.
            if (_saleSummaryModel == null)
            {
                return false;
            }

            // The column name is the bound property path, the same value OnReportDrilldown
            // switches on.
            switch (columnName)
            {
                case "EventId":
                case "Comment":
                case "Freight":
                case "DateOccurred":
                case "DatePromised":
                case "Address3.Fax":
                case "Address4.Fax":
                case "Address5.Fax":
                case "Line.TaxCode":
                case "Status":
                case "Term":
                case "Memo":
                case "CreditLimit":
                case "TaxIdNumber":
                case "Line.Amount":
                case "AppliedAmount":
                case "ShipToAddress":
                case "Activity.Rate":
                case "Line.Job.Name":
                case "BalanceDue":
                case "FreightTaxAmount":
                case "Address3.Address":
                case "Address4.Address":
                case "Address5.Address":
                case "Line.Description":
                case "Line.Job.Contact":
                case "Line.Job.EndDate":
                case "Line.Job.Manager":
                case "ShippingMethod.Description":
                case "ReferralSource.Description":
                case "BillingAddress.ContactName":
                case "Category.CategoryNumber":
                case "ShippingAddress.Address":
                case "SalePerson.CardName":
                case "ShippingAddress.Fax":
                case "Line.Job.Identifier":
                case "Line.Job.StatusText":
                case "Customer.CardID":
                case "Address3.Phone1":
                case "Address3.Phone2":
                case "Address3.Phone3":
                case "Address4.Phone1":
                case "Address4.Phone2":
                case "Address4.Phone3":
                case "Address5.Phone1":
                case "Address5.Phone2":
                case "Address5.Phone3":
                case "Customer.CardName":
                case "Line.Job.SubJobOf":
                case "Customer.Notes":
                case "Line.UnitCount":
                case "Line.TaxAmount":
                case "BillingAddress.Address":
                case "ShippingAddress.Phone1":
                case "ShippingAddress.Phone2":
                case "ShippingAddress.Phone3":
                case "BillingAddress.Phone1":
                case "Line.Job.Reimbursable":
                case "ShippingAddress.ContactName":
                case "Line.Job.LinkedCustomerName":
                case "Address3.ContactName":
                case "Address4.ContactName":
                case "Address5.ContactName":
                case "Line.Job.Description":
                case "Activity.UnitDescription":
                case "Line.Date":
                case "Line.Job.PercentCompleted":
                case "Line.Job.StartDate":

                    // Check for Customer info first
                    if (columnName == "Customer.CardName" && (!_saleSummaryModel.CustomerId.HasValue || string.IsNullOrEmpty(_saleSummaryModel.Customer.CardName)))
                    {
                        // Mirrors the drilldown rule: without a CustomerId, or with an empty card
                        // name, the cell is not offered as a link.
                        return false;
                    }
                    else if (columnName == "Customer.CardID" && (!_saleSummaryModel.CustomerId.HasValue || string.IsNullOrEmpty(_saleSummaryModel.Customer.CardID)))
                    {
                        return false;
                    }
                    else if (columnName == "Customer.Notes" && (!_saleSummaryModel.CustomerId.HasValue || string.IsNullOrEmpty(_saleSummaryModel.Customer.Notes)))
                    {
                        return false;
                    }
                    else if (columnName == "Term" && !_saleSummaryModel.TermId.HasValue)
                    {
                        // The guards below are the same tests OnReportDrilldown applies, returning
                        // false where that method would return without acting.
                        return false;
                    }
                    else if (columnName == "TaxIdNumber" && string.IsNullOrEmpty(_saleSummaryModel.TaxIdNumber))
                    {
                        return false;
                    }
                    else if (columnName == "Memo" && string.IsNullOrEmpty(_saleSummaryModel.Memo))
                    {
                        return false;
                    }
                    else if (columnName == "Comment" && string.IsNullOrEmpty(_saleSummaryModel.Comment))
                    {
                        return false;
                    }
                    else if (columnName == "ShipToAddress" && string.IsNullOrEmpty(_saleSummaryModel.ShipToAddress))
                    {
                        return false;
                    }
                    else if (columnName == "DatePromised" && !_saleSummaryModel.DatePromised.HasValue)
                    {
                        return false;
                    }
                    else if (columnName == "BillingAddress.Address" && (_saleSummaryModel.BillingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.BillingAddress.Address)))
                    {
                        // A missing BillingAddress object disables the cell just as an empty
                        // Address string does.
                        return false;
                    }
                    else if (columnName == "BillingAddress.Phone1" && (_saleSummaryModel.BillingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.BillingAddress.Phone1)))
                    {
                        return false;
                    }
                    else if (columnName == "BillingAddress.ContactName" && (_saleSummaryModel.BillingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.BillingAddress.ContactName)))
                    {
                        return false;
                    }
                    else if (columnName == "ShippingAddress.Address" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Address)))
                    {
                        return false;
                    }
                    else if (columnName == "ShippingAddress.Phone1" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Phone1)))
                    {
                        return false;
                    }
                    else if (columnName == "ShippingAddress.Phone2" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Phone2)))
                    {
                        return false;
                    }
                    else if (columnName == "ShippingAddress.Phone3" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Phone3)))
                    {
                        return false;
                    }
                    else if (columnName == "ShippingAddress.Fax" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.Fax)))
                    {
                        return false;
                    }
                    else if (columnName == "ShippingAddress.ContactName" && (_saleSummaryModel.ShippingAddress == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingAddress.ContactName)))
                    {
                        return false;
                    }
                    else if (columnName == "Address3.Address" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Address)))
                    {
                        // Each of the three extra addresses is guarded field by field, so one
                        // empty phone number disables only that cell.
                        return false;
                    }
                    else if (columnName == "Address3.Phone1" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Phone1)))
                    {
                        return false;
                    }
                    else if (columnName == "Address3.Phone2" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Phone2)))
                    {
                        return false;
                    }
                    else if (columnName == "Address3.Phone3" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Phone3)))
                    {
                        return false;
                    }
                    else if (columnName == "Address3.Fax" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.Fax)))
                    {
                        return false;
                    }
                    else if (columnName == "Address3.ContactName" && (_saleSummaryModel.Address3 == null || string.IsNullOrEmpty(_saleSummaryModel.Address3.ContactName)))
                    {
                        return false;
                    }
                    else if (columnName == "Address4.Address" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Address)))
                    {
                        return false;
                    }
                    else if (columnName == "Address4.Phone1" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Phone1)))
                    {
                        return false;
                    }
                    else if (columnName == "Address4.Phone2" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Phone2)))
                    {
                        return false;
                    }
                    else if (columnName == "Address4.Phone3" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Phone3)))
                    {
                        return false;
                    }
                    else if (columnName == "Address4.Fax" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.Fax)))
                    {
                        return false;
                    }
                    else if (columnName == "Address4.ContactName" && (_saleSummaryModel.Address4 == null || string.IsNullOrEmpty(_saleSummaryModel.Address4.ContactName)))
                    {
                        return false;
                    }
                    else if (columnName == "Address5.Address" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Address)))
                    {
                        return false;
                    }
                    else if (columnName == "Address5.Phone1" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Phone1)))
                    {
                        return false;
                    }
                    else if (columnName == "Address5.Phone2" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Phone2)))
                    {
                        return false;
                    }
                    else if (columnName == "Address5.Phone3" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Phone3)))
                    {
                        return false;
                    }
                    else if (columnName == "Address5.Fax" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.Fax)))
                    {
                        return false;
                    }
                    else if (columnName == "Address5.ContactName" && (_saleSummaryModel.Address5 == null || string.IsNullOrEmpty(_saleSummaryModel.Address5.ContactName)))
                    {
                        return false;
                    }
                    else if (columnName == "Line.TaxCode" && string.IsNullOrEmpty(_saleSummaryModel.Line.TaxCode))
                    {
                        // Line.* guards dereference Line directly, matching the drilldown method.
                        return false;
                    }
                    else if (columnName == "Line.Date" && !_saleSummaryModel.Line.Date.HasValue)
                    {
                        return false;
                    }
                    else if (columnName == "Line.Description" && string.IsNullOrEmpty(_saleSummaryModel.Line.Description))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.Identifier" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Identifier)))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.SubJobOf" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.SubJobOf)))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.Name" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Name)))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.Description" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Description)))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.Contact" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Contact)))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.PercentCompleted" && _saleSummaryModel.Line.Job == null)
                    {
                        // A job with any PercentCompleted value, including zero, keeps the cell
                        // enabled. Only the job's absence disables it.
                        return false;
                    }
                    else if (columnName == "Line.Job.StartDate" && (_saleSummaryModel.Line.Job == null || !_saleSummaryModel.Line.Job.StartDate.HasValue))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.EndDate" && (_saleSummaryModel.Line.Job == null || !_saleSummaryModel.Line.Job.EndDate.HasValue))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.Manager" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.Manager)))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.LinkedCustomerName" && (_saleSummaryModel.Line.Job == null || string.IsNullOrEmpty(_saleSummaryModel.Line.Job.LinkedCustomerName)))
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.StatusText" && _saleSummaryModel.Line.Job == null)
                    {
                        return false;
                    }
                    else if (columnName == "Line.Job.Reimbursable" && _saleSummaryModel.Line.Job == null)
                    {
                        return false;
                    }
                    else if (columnName == "ShippingMethod.Description" && (_saleSummaryModel.ShippingMethod == null || string.IsNullOrEmpty(_saleSummaryModel.ShippingMethod.Description)))
                    {
                        // Lookup objects with empty text are disabled, the same as when the object
                        // is null.
                        return false;
                    }
                    else if (columnName == "Category.CategoryNumber" && (_saleSummaryModel.Category == null || string.IsNullOrEmpty(_saleSummaryModel.Category.CategoryNumber)))
                    {
                        return false;
                    }
                    else if (columnName == "SalePerson.CardName" && (_saleSummaryModel.SalePerson == null || string.IsNullOrEmpty(_saleSummaryModel.SalePerson.CardName)))
                    {
                        return false;
                    }
                    else if (columnName == "ReferralSource.Description" && (_saleSummaryModel.ReferralSource == null || string.IsNullOrEmpty(_saleSummaryModel.ReferralSource.Description)))
                    {
                        return false;
                    }
                    
                    // Falling out of the switch after passing every guard means the value is
                    // present, so the cell is enabled.
                    break;
                // Unrecognised columns do nothing here and reach the final return true.
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Fills the base report's date-range field from the view model. Both StartDate and EndDate
        /// must have values; if either is missing, or the view model is null,
        /// SetReportDateRangeField is not called.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                if (DataViewModel.StartDate.HasValue)
                {
                    if (DataViewModel.EndDate.HasValue)
                    {
                        SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
                    }
                }
            }
        }

        #endregion

        #region Base Members Override

        /// <summary>
        /// Runs the base handling first, then adjusts group visibility from the report's view
        /// properties. Without an ActivitySaleDetailDataViewModel, or when its properties are not
        /// ActivitySaleDetailDataViewProperties, nothing beyond the base handling happens.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            if (DataViewModel == null)
            {
                return;
            }

            ActivitySaleDetailDataViewProperties _properties = DataViewModel.ReportDataViewProperties as ActivitySaleDetailDataViewProperties;
            if (_properties != null)
            {
                // SingleOrDefault returns null when no group has the property name "Customer". It
                // throws if more than one does, so a single Customer group is assumed.
                var _customerGroupProperty = Groups.SingleOrDefault(g => g.PropertyName == "Customer");
                if (_customerGroupProperty != null)
                {
                    // PrintCardTotals drives the customer group's header and footer together. When
                    // it is false, both are collapsed and the card-level footer totals are not
                    // shown.
                    _customerGroupProperty.GroupHeaderVisiblity = _customerGroupProperty.GroupFooterVisiblity = _properties.PrintCardTotals ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }

                // Called after the visibility assignment, and only when the properties cast
                // succeeded.
                UpdateGroupStyles();
            }
        }

        /// <summary>
        /// Narrows the base view model to this report's type. The as-cast yields null when the base
        /// model is absent or of another type, which is why callers test it for null first.
        /// </summary>
        protected ActivitySaleDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel as ActivitySaleDetailDataViewModel; }
        }

        #endregion
    }
}
