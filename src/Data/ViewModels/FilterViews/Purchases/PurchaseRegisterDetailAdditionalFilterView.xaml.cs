/*
 * Holds the extra filters for the purchase register detail report: a supplier invoice number
 * range, a memo, and three combo boxes of supplier custom list values. CustomizableRoutine fills
 * the combo labels and items from the view model's custom list data when it has some, and
 * otherwise from the factory's supplier custom values. The FieldMapper-tagged properties read and
 * write the control values, one property per MappingKeys entry. The focus handler and ValidateView
 * work together on combo text that matches no list item: the handler keeps focus on the combo, and
 * ValidateView clears that text.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Reports;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// Interaction logic for PurchaseRegisterDetailAdditionalFilterView.xaml
    /// </summary>
    public partial class PurchaseRegisterDetailAdditionalFilterView : CustomControlHost
    {
        /// <summary>
        /// Keys passed to FieldMapper, one for each of the six filter properties below.
        /// </summary>
        public enum MappingKeys
        {
            SupplierInvoiceNoFrom,
            SupplierInvoiceNoTo,
            Memo,
            CustomList1,
            CustomList2,
            CustomList3
        }

        public PurchaseRegisterDetailAdditionalFilterView()
        {
            InitializeComponent();
            // Hidden, not Collapsed, so the tab keeps its layout space when multi-currency is off.
            tabCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            promisedDateControl.DateValidator.IsValidEmpty = true;
            // All three combos share one handler, which finds its combo through the sender.
            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
        }

        /// <summary>
        /// The list data comes from the view model when it implements ICustomFieldAndListDataModel
        /// and has custom list data. Otherwise the factory's supplier custom values are used. If
        /// neither is available, the method returns and leaves the labels and combos unchanged.
        /// </summary>
        public override void CustomizableRoutine()
        {
            var customListDataModel = this.DataViewModel is ICustomFieldAndListDataModel ?
                                          ((ICustomFieldAndListDataModel)this.DataViewModel).CustomListDataModel
                                          : null;
            if (customListDataModel == null)
            {
                RFCustomValuesDataModel customValues = RFDataViewModelFactory.GetCustomValues(CustomListType.Supplier);
                if (customValues == null || customValues.CustomListDataModel == null)
                    return;

                customListDataModel = customValues.CustomListDataModel;
            }

            // A colon is added to each label, so a label "Region" is shown as "Region:".
            CardCustomList1.Text = customListDataModel.GetLabel(CustomListType.Supplier, (int)CustomListCode.CustomList1) + ":";
            CardCustomList2.Text = customListDataModel.GetLabel(CustomListType.Supplier, (int)CustomListCode.CustomList2) + ":";
            CardCustomList3.Text = customListDataModel.GetLabel(CustomListType.Supplier, (int)CustomListCode.CustomList3) + ":";

            LoadCustomListDesc(cmbCustom1, customListDataModel.GetValues(CustomListType.Supplier, (int)CustomListCode.CustomList1));
            LoadCustomListDesc(cmbCustom2, customListDataModel.GetValues(CustomListType.Supplier, (int)CustomListCode.CustomList2));
            LoadCustomListDesc(cmbCustom3, customListDataModel.GetValues(CustomListType.Supplier, (int)CustomListCode.CustomList3));
        }

        /// <summary>
        /// Clears combo text that matches no list item, so no stray text stays in the filter. This
        /// method never rejects the view, because it always returns true.
        /// </summary>
        public override bool ValidateView(int viewIndex)
        {
            if (!string.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedItem == null)
                cmbCustom1.Text = string.Empty;

            if (!string.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedItem == null)
                cmbCustom2.Text = string.Empty;

            if (!string.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedItem == null)
                cmbCustom3.Text = string.Empty;

            return true;
        }

        #region Properties

        [FieldMapper(MappingKeys.SupplierInvoiceNoFrom)]
        public string SupplierInvoiceNoFrom
        {
            // The raw text goes through DefaultWhenBlank before it leaves the view, while the
            // setter writes the value unchanged.
            get { return txtSupplierInvoiceNoFrom.Text.DefaultWhenBlank(); }
            set { txtSupplierInvoiceNoFrom.Text = value; }
        }

        [FieldMapper(MappingKeys.SupplierInvoiceNoTo)]
        public string SupplierInvoiceNoTo
        {
            get { return txtSupplierInvoiceNoTo.Text.DefaultWhenBlank(); }
            set { txtSupplierInvoiceNoTo.Text = value; }
        }

        [FieldMapper(MappingKeys.Memo)]
        public string Memo
        {
            get { return txtMemo.Text.DefaultWhenBlank(); }
            set { txtMemo.Text = value; }
        }

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // Reads the selection, not the text, so typed text that matches no item gives null.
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

        #endregion

        /// <summary>
        /// The combo is cleared first, so calling this again replaces the items and does not add
        /// duplicates. A null list leaves the combo empty.
        /// </summary>
        private void LoadCustomListDesc(System.Windows.Controls.ItemsControl cbo, IEnumerable<string> customListValues)
        {
            cbo.Items.Clear();

            if (customListValues == null)
                return;

            foreach (var item in customListValues)
            {
                cbo.Items.Add(item);
            }
        }

        /// <summary>
        /// Setting Handled on the preview lost-focus event cancels the focus change in WPF. Focus
        /// stays on a combo while its text matches no item, and SelectText is called on that combo.
        /// </summary>
        private void customList_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            var cboCustomList = sender as RFRibbonComboBox;
            if (cboCustomList != null && !string.IsNullOrEmpty(cboCustomList.Text) && cboCustomList.SelectedItem == null)
            {
                e.Handled = true;
                cboCustomList.SelectText();
            }
        }
    }
}
