/*
 * An additional filter view for open item receipts, covering a supplier invoice number range, an
 * identifier and three card custom lists, each exposed as a property tagged with a mapping key.
 * The constructor shows the currency tab only under multi-currency and attaches one shared focus
 * handler to all three custom combos. That handler stops focus leaving a combo whose typed text
 * matches no item. CustomizableRoutine hands slots 0 to 2 and their controls to a helper for
 * loading. ValidateView discards any unmatched text that remains and always passes.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Windows;
using System.Windows.Input;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    public partial class PurchaseRegisterOpenItemReceiptsAdditionalFilterView
    {
        public PurchaseRegisterOpenItemReceiptsAdditionalFilterView()
        {
            InitializeComponent();
            tabCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Hidden;
            promisedDateControl.DateValidator.IsValidEmpty = true;
            // Every custom combo shares the same handler, so all three follow the same rule for
            // unmatched text.
            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
        }

        public override void CustomizableRoutine()
        {
            var filterViewHelper = new FilterViewHelper();
            // Each bind pairs a slot index from 0 to 2 with its CardCustomList control and combo,
            // and the helper is also given the count 3.
            var custombinds = new []
            {
                new CustomListBind(0, CardCustomList1, cmbCustom1),
                new CustomListBind(1, CardCustomList2, cmbCustom2),
                new CustomListBind(2, CardCustomList3, cmbCustom3)
            };
            filterViewHelper.LoadCustomLists(custombinds, 3);
        }

        public override bool ValidateView(int viewIndex)
        {
            // The CustomList getters read SelectedItem rather than Text, so typed text that
            // matches no item would be shown but never used. Clearing it keeps the display
            // consistent with what is read. For example, typing "abc" with no selection empties
            // the box and leaves CustomList1 returning null.
            if (!string.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedItem == null)
            {
                cmbCustom1.Text = string.Empty;
            }

            if (!string.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedItem == null)
            {
                cmbCustom2.Text = string.Empty;
            }

            if (!string.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedItem == null)
            {
                cmbCustom3.Text = string.Empty;
            }

            return true;
        }

        public enum MappingKeys
        {
            SupplierInvoiceNoFrom,
            SupplierInvoiceNoTo,
            Identifier,
            CustomList1,
            CustomList2,
            CustomList3,
        }

        [FieldMapper(MappingKeys.SupplierInvoiceNoFrom)]
        public string SupplierInvoiceNoFrom
        {
            // The getters pass the text through DefaultWhenBlank, while the setters write the
            // value back unchanged.
            get { return txtSupplierInvNoFrom.Text.DefaultWhenBlank(); }
            set { txtSupplierInvNoFrom.Text = value; }
        }
        [FieldMapper(MappingKeys.SupplierInvoiceNoTo)]
        public string SupplierInvoiceNoTo
        {
            get { return txtSupplierInvNoTo.Text.DefaultWhenBlank(); }
            set { txtSupplierInvNoTo.Text = value; }
        }
        [FieldMapper(MappingKeys.Identifier)]
        public string Identifier
        {
            get { return txtIdentifier.Text.DefaultWhenBlank(); }
            set { txtIdentifier.Text = value; }
        }
        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // This returns the selected list entry, not whatever text is typed in the box.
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
        /// Marking the preview event handled cancels the focus change, so the combo keeps focus and
        /// SelectText is called on it. Focus only moves on once the text is empty or an item is
        /// selected. For example, text "xyz" with SelectedItem null keeps focus in the combo.
        /// </summary>
        private void customList_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var cbo = sender as RFRibbonComboBox;
            if (cbo != null && 
                !string.IsNullOrEmpty(cbo.Text) && cbo.SelectedItem == null)
            {
                e.Handled = true;
                cbo.SelectText();
            }
        }
    }
}
