/*
 * Code-behind for the additional-filter panel of the sales reports, plus a status combo box and
 * its item type. The constructor works out two visibility flags from the product profile and the
 * multi-currency setting, then wires one focus handler to the three custom-list combo boxes.
 * CustomizableRoutine picks a report mode from the runtime type of DataViewModel, shows or hides
 * panels and tabs for that mode, and fills the custom lists. It fills them either straight from
 * custom-list data for the item summary report, or through FilterViewHelper with a numeric code
 * taken from _reportModeMap. The FieldMapper properties read and write the filter controls, and
 * ValidateView together with the focus handler stop typed combo text that matches no item from
 * being kept. SaleStatusComboBox fills itself with localised status entries when it is initialised
 * and selects All by default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    /// <summary>
    /// UserControl extensions
    /// </summary>
    public partial class SaleAdditionalFilterView : CustomControlHost
    {
        /// <summary>
        /// Collapsed when the product code is AccountRightBasics, otherwise Visible; it is the
        /// "shown" value for the identifier panel and the employees tab, so those stay collapsed on
        /// that product.
        /// </summary>
        public Visibility AccountRightBasicsNoVisibility { get; internal set; }

        /// <summary>
        /// Visible only when the factory reports multi-currency in use; it is set once in the
        /// constructor, before InitializeComponent runs.
        /// </summary>
        public Visibility CurrencyVisibility { get; internal set; }

        private enum ReportMode { Customer, SalesPerson, Item, Activity }

        /// <summary>
        /// Stays at its default, Customer, if DataViewModel matches none of the types tested in
        /// CustomizableRoutine.
        /// </summary>
        private ReportMode _mode;

        /// <summary>
        /// Gives the numeric code passed to FilterViewHelper.LoadCustomLists. Activity has no
        /// entry, and CustomizableRoutine never calls LoadCustomLists in Activity mode, so the
        /// lookup is not reached with that key.
        /// </summary>
        private Dictionary<ReportMode, int> _reportModeMap =
            new Dictionary<ReportMode, int>
                {
                    { ReportMode.Customer, 2},
                    { ReportMode.SalesPerson, 4},
                    { ReportMode.Item, 1},
                };

        /// <summary>
        /// Keys named by the FieldMapper attributes on the CustomerPO, Identifiers and CustomList
        /// properties below.
        /// </summary>
        public enum MappingKeys
        {
            CustomerPOFrom,
            CustomerPOTo,
            Identifiers,
            CustomList1,
            CustomList2,
            CustomList3
        }
        
        public SaleAdditionalFilterView()
        {
            // Both flags are computed before InitializeComponent, so they already hold their
            // values when the markup's elements are created.
            AccountRightBasicsNoVisibility = DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.AccountRightBasics ? 
                Visibility.Collapsed : Visibility.Visible;
            CurrencyVisibility = DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;

            InitializeComponent();

            // Lets the promised-date filter be left blank without failing date validation.
            promisedDateControl.DateValidator.IsValidEmpty = true;

            // All three combo boxes share one handler, which works out which combo raised the
            // event from the sender argument.
            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
        }

        #region Overrides of CustomControlHost

        /// <summary>
        /// Maps the view model type to a mode, then applies visibility. For Activity, Item or GIS
        /// sale reports the identifier panel and text box are Hidden, which keeps their layout
        /// space. Otherwise they follow AccountRightBasicsNoVisibility.
        /// </summary>
        public override void CustomizableRoutine()
        {
            // Customer summary, customer detail and GIS customer view models all share Customer
            // mode. GIS sale view models fall under Item mode further down.
            if (DataViewModel is CustomerSaleSummaryDataViewModel
                || DataViewModel is CustomerSaleDetailDataViewModel
                || DataViewModel is GISCustomerDataViewModel)
            {
                _mode = ReportMode.Customer;
            }
            else if (DataViewModel is SalesPersonSaleSummaryDataViewModel
                || DataViewModel is SalesPersonSaleDetailDataViewModel)
            {
                _mode = ReportMode.SalesPerson;
            }
            else if (DataViewModel is ItemSaleSummaryDataViewModel
                || DataViewModel is ItemSaleDetailDataViewModel
                || DataViewModel is GISSaleDataViewModel)
            {
                _mode = ReportMode.Item;
            }
            else if (DataViewModel is ActivitySaleSummaryDataViewModel
                || DataViewModel is ActivitySaleDetailDataViewModel)
            {
                _mode = ReportMode.Activity;
            }

            // Hide stuff for reports based upon what's being displayed
            pnlIdentifier.Visibility =
                txtIdentifiers.Visibility = _mode == ReportMode.Activity
                                            || _mode == ReportMode.Item
                                            || DataViewModel is GISSaleDataViewModel
                                                ? Visibility.Hidden
                                                : AccountRightBasicsNoVisibility;
            
            // Employees tab is collapsed in SalesPerson mode; in every other mode it follows the
            // product flag, so AccountRightBasics hides it too.
            tabEmployees.Visibility = _mode != ReportMode.SalesPerson ? AccountRightBasicsNoVisibility : Visibility.Collapsed;
            // The custom-list tab is shown in every mode except Activity.
            tabCustomList.Visibility = _mode != ReportMode.Activity ? Visibility.Visible : Visibility.Collapsed;

            categoriesSelControl.IncludePayroll = false;

            // Activity mode skips loading, which also keeps it away from the _reportModeMap
            // lookup, where it has no key.
            if (_mode != ReportMode.Activity)
            {
                LoadCustomLists();
            }
        }

        /// <summary>
        /// Returns true in every case, so it never blocks the view. Its only effect is to clear
        /// combo text that matches no list item, so a half-typed value is not left on screen.
        /// </summary>
        public override bool ValidateView(int viewIndex)
        {
            /* 
             *   For completion of already existing combo box text entries.
             *   If text is in the combo box but not in the selected items list the value gets emptied.
             */
            // ReSharper disable SpecifyACultureInStringConversionExplicitly
            foreach (RFRibbonComboBox c in new[] { cmbCustom1, cmbCustom2, cmbCustom3 })
            {
                // Text with no SelectedItem means the user typed something that is not in the
                // list; e.g. "Blu" with items "Blue" and "Red" is cleared to empty.
                if (!String.IsNullOrEmpty(c.Text) && c.SelectedItem == null)
                    c.Text = String.Empty;
            }
            // ReSharper restore SpecifyACultureInStringConversionExplicitly

            return true;
        }

        #endregion

        #region General

        [FieldMapper(MappingKeys.CustomerPOFrom)]
        public string CustomerPOFrom
        {
            // ReSharper disable once ExceptionNotDocumented
            // ReSharper disable once ExceptionNotDocumentedOptional
            get { return txtPOFrom.Text.DefaultWhenBlank<String>(); }
            // The setter writes the value as given; only the getter passes the text through
            // DefaultWhenBlank.
            set { txtPOFrom.Text = value; }
        }

        [FieldMapper(MappingKeys.CustomerPOTo)]
        public string CustomerPOTo
        {
            // ReSharper disable once ExceptionNotDocumented
            // ReSharper disable once ExceptionNotDocumentedOptional
            get { return txtPOTo.Text.DefaultWhenBlank<String>(); }
            set { txtPOTo.Text = value; }
        }

        [FieldMapper(MappingKeys.Identifiers)]
        public string Identifiers
        {
            // ReSharper disable once ExceptionNotDocumented
            // ReSharper disable once ExceptionNotDocumentedOptional
            get { return txtIdentifiers.Text.DefaultWhenBlank<String>(); }
            set { txtIdentifiers.Text = value; }
        }

        #endregion

        #region Custom List

        /// <summary>
        /// Returns the selected item as a string. It is null when nothing is selected, so free text
        /// typed into the combo is never returned.
        /// </summary>
        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            get { return cmbCustom1.SelectedItem as string; }
            set { cmbCustom1.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get { return cmbCustom2.SelectedItem as string; }
            set { cmbCustom2.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get { return cmbCustom3.SelectedItem as string; }
            set { cmbCustom3.SelectedItem = value; }
        }

        /// <summary>
        /// Fills the three custom-list labels and combos. The item sale summary report loads them
        /// directly; every other non-Activity report delegates to FilterViewHelper with the mode's
        /// code.
        /// </summary>
        private void LoadCustomLists()
        {
            // Only ItemSaleSummaryDataViewModel takes this path. Item detail and GIS sale reports,
            // though in Item mode, go through the helper with code 1.
            if (DataViewModel is ItemSaleSummaryDataViewModel)
            {
                IRFCustomListDataModel customVals = null;
                // The view model's own custom-list data is used first, when it implements
                // ICustomFieldAndListDataModel and that data is not null.
                var adtvm = DataViewModel as ICustomFieldAndListDataModel;
                if (adtvm != null)
                {
                    customVals = adtvm.CustomListDataModel;
                }

                // Falls back to the factory's item custom values. If those are missing it returns
                // early, leaving the labels and combos exactly as they were.
                if (customVals == null)
                {
                    var rfcustvals = DataModelsService.RFDataViewModelFactory.GetCustomValues(
                         CustomListType.Item);
                    if (rfcustvals == null || rfcustvals.CustomListDataModel == null)
                        return;
                    customVals = rfcustvals.CustomListDataModel;
                }

                // Indices 0, 1 and 2 select the first, second and third item custom list; a colon
                // is appended to each label.
                CardCustomList1.Text = customVals.GetLabel(CustomListType.Item, 0) + ":";
                CardCustomList2.Text = customVals.GetLabel(CustomListType.Item, 1) + ":";
                CardCustomList3.Text = customVals.GetLabel(CustomListType.Item, 2) + ":";

                // Each combo is cleared and refilled from the list at the same index as its label.
                LoadCustomListDesc(cmbCustom1, customVals.GetValues(CustomListType.Item, 0));
                LoadCustomListDesc(cmbCustom2, customVals.GetValues(CustomListType.Item, 1));
                LoadCustomListDesc(cmbCustom3, customVals.GetValues(CustomListType.Item, 2));
            }
            else
            {
                var filterViewHelper = new FilterViewHelper();

                // Each binding pairs a list index with its label and combo, in the same 0–2 order
                // as the direct path above.
                var customListBindHelpers = new[]
                    {
                        new CustomListBind(0, CardCustomList1, cmbCustom1),
                        new CustomListBind(1, CardCustomList2, cmbCustom2),
                        new CustomListBind(2, CardCustomList3, cmbCustom3)
                    };

                // For example, SalesPerson mode passes 4, Customer passes 2, and Item passes 1.
                filterViewHelper.LoadCustomLists(customListBindHelpers, _reportModeMap[_mode]);
            }
        }

        /// <summary>
        /// Clears the items first, so calling this again does not duplicate entries. Null values
        /// leave the combo empty rather than throwing.
        /// </summary>
        private void LoadCustomListDesc(ItemsControl cbo, IEnumerable<string> customListValues)
        {
            cbo.Items.Clear();
            if (customListValues == null)
                return;

            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var item in customListValues)
            {
                cbo.Items.Add(item);
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Keeps focus on a shared custom-list combo while its text matches no item. Setting
        /// Handled cancels the focus change, and the text is selected so the user can retype it.
        /// Senders that are not RFRibbonComboBox are ignored.
        /// </summary>
        private void customList_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Indentify the sender
            var combobox = sender as RFRibbonComboBox;

            // If sender is not null so not "Other" 
            if (combobox != null && (!String.IsNullOrEmpty(combobox.Text) && combobox.SelectedItem == null))
            {
                // Don't lose focus
                e.Handled = true;
                // Selecting the text lets the next keystroke replace the unmatched entry outright.
                combobox.SelectText();
                return;
            }
            // Else do nothing
        }

        #endregion

    }

    /// <summary>
    /// Sale ReportStatus ComboBox extension
    /// </summary>
    public class SaleStatusComboBox : RFRibbonComboBox
    {
        /// <summary>
        /// Status-to-display-text pairs used to fill the combo. OnlyOrders and OnlyQuotes look up
        /// their text by an explicit key string; the other entries pass the enum value itself.
        /// </summary>
        private readonly Dictionary<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus, string> _saleReportStatusMap =
            new Dictionary<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus, string>
                {
                    { global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.Order, global::VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText(global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.Order) },
                    { global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.Invoice, global::VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText(global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.Invoice) },
                    { global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.Quote, global::VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText(global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.Quote) },
                    { global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.All, global::VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText(global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.All) },
                    { global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.OnlyOrders, global::VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText("Report_Enum_SaleReportStatus_Orders")},
                    { global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.OnlyQuotes, global::VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText("Report_Enum_SaleReportStatus_Quotes")},
                    { global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.Invoiced, global::VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText(global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.Invoiced)}
                };

        /// <summary>
        /// Hides the base SelectedValue with a typed status. Reading it gives All when nothing is
        /// selected. Setting it selects the first item with that status, or clears the selection if
        /// none exists, as with OnlyOrders on AccountRightBasics, where that item is never added.
        /// </summary>
        public new global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus SelectedValue
        {
            get
            {
                // ReSharper disable once ExceptionNotDocumented
                var item = GetSelectedItem<SaleStatusFilterItem>();
                return item != null ? item.Status : global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.All;
            }

            set
            {
                // ReSharper disable once ExceptionNotDocumented
                SelectedItem = GetItems<SaleStatusFilterItem>()
                    .Where(item => item.Status == value).FirstOrDefault();
            }
        }

        /// <summary>
        /// Items are built only after base initialisation, one per map entry in enumeration order,
        /// and the All entry is remembered so it can become the default selection.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            SaleStatusFilterItem allStatus = null;
            foreach (
                KeyValuePair<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus, string> saleReportStatus in
                    _saleReportStatusMap)
            {
                
                // AccountRightBasics does not offer the OnlyOrders status, so no item is created
                // for it.
                if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.AccountRightBasics
                    && saleReportStatus.Key == global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.OnlyOrders)
                    continue;
                var item = new SaleStatusFilterItem { Status = saleReportStatus.Key, Description = saleReportStatus.Value };
                // ReSharper disable once ExceptionNotDocumented
                Items.Add(item);

                if (saleReportStatus.Key == global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.All)
                    allStatus = item;
            }

            // All is always in the map, so after initialisation the combo starts with All
            // selected.
            if (allStatus != null)
                // ReSharper disable once ExceptionNotDocumented
                SelectedItem = allStatus;
        }
    }

    /// <summary>
    /// SalaeReportItem used for the Sale ReportStatus ComboBox.
    /// </summary>
    public class SaleStatusFilterItem
    {
        /// <summary>
        /// Plain public fields; the combo reads Status back through SelectedValue, and ToString
        /// supplies Description as the text shown for the item.
        /// </summary>
        public global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus Status;
        public string Description;

        public override string ToString()
        {
            return Description;
        }
    }

}
