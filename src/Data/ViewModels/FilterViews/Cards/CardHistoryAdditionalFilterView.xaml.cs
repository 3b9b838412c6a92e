/*
 * Gives card history reports three custom-list combo boxes as extra filters, and stops text that
 * matches no list item from being committed. CustomizableRoutine picks a report mode from the type
 * of DataViewModel. LoadCustomLists then passes that mode's number from _customListMapping, along
 * with the three controls, to FilterViewHelper. While a box is being edited, the focus handler
 * holds focus on text that matches no item, and ValidateView later clears any such text.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    public partial class CardHistoryAdditionalFilterView : CustomControlHost
    {
        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }

        private enum ReportMode
        {
            Customer,
            SalesPerson,
            Supplier
        }

        private ReportMode _mode;
        /// <summary>
        /// Number handed to FilterViewHelper.LoadCustomLists for each mode; every ReportMode value
        /// has an entry, so the lookup in LoadCustomLists cannot miss.
        /// </summary>
        private readonly Dictionary<ReportMode, int> _customListMapping = new Dictionary<ReportMode, int>
        {
            {ReportMode.Customer, 2},
            {ReportMode.SalesPerson, 4},
            {ReportMode.Supplier, 3}
        };

        public CardHistoryAdditionalFilterView()
        {
            InitializeComponent();

            //Lost Focus doesn't bubble when the ComboBoxEdit is in dropdown mode.  Only the TextBox loses focus
            //therefore we need to use PreviewLostKeyboardFocus so we can capture it
            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
        }

        public override void CustomizableRoutine()
        {
            // If the view model is none of the three types, _mode keeps its default of Customer,
            // so the Customer number is used.
            if (DataViewModel is SaleHistoryCustomerDataViewModel)
                _mode = ReportMode.Customer;
            else if (DataViewModel is SaleHistorySalesPersonDataViewModel)
                _mode = ReportMode.SalesPerson;
            else if (DataViewModel is PurchaseHistoryBySupplierDataViewModel)
                _mode = ReportMode.Supplier;

            LoadCustomLists();
        }

        /// <summary>
        /// Runs for any viewIndex and always passes; it only wipes text that was typed but never
        /// matched an item, so that text is not left showing in the box.
        /// </summary>
        public override bool ValidateView(int viewIndex)
        {
            if (!string.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedIndex < 0)
                cmbCustom1.Text = string.Empty;
            if (!string.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedIndex < 0)
                cmbCustom2.Text = string.Empty;
            if (!string.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedIndex < 0)
                cmbCustom3.Text = string.Empty;
            return true;
        }

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // Yields null when nothing is selected or the selected item is not a string.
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

        private void LoadCustomLists()
        {
            var filterViewHelper = new FilterViewHelper();

            // Slots 0, 1 and 2 pair CardCustomList1, 2 and 3 with cmbCustom1, 2 and 3 in order.
            CustomListBind[] customLists =
            {
                new CustomListBind(0, CardCustomList1, cmbCustom1),
                new CustomListBind(1, CardCustomList2, cmbCustom2),
                new CustomListBind(2, CardCustomList3, cmbCustom3)
            };

            filterViewHelper.LoadCustomLists(customLists, _customListMapping[_mode]);
        }

        private static void customList_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Marking the preview event handled keeps keyboard focus in the box while it holds
            // text that matches no item (SelectedIndex below zero); empty text or a matched item
            // lets focus move on as usual.
            if (sender is Core.Presentation.Controls.RFRibbonComboBox owner
                && !string.IsNullOrEmpty(owner.Text)
                && owner.SelectedIndex < 0)
            {
                e.Handled = true;
                owner.SelectText();
            }
        }
    }
}
