using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.Common;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// The Purcahse Additional Filter View Pane
    /// </summary>
    public partial class PurchaseAdditionalFilterView : CustomControlHost
    {
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PurchaseAdditionalFilterView()
        {
            InitializeComponent();

            #region uiMultiCurrencyTab
            // Hidden rather than Collapsed, so the currency tab still keeps its place in the tab
            // strip when multi-currency is off.
            tabCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Hidden;
            #endregion

            #region PromisedDateFilter
            // Lets the promised date range be left blank and still pass validation.
            promisedDateControl.DateValidator.IsValidEmpty = true;
            #endregion
            #region CustomLists
            // this is for the case where we selected a value from a customlist then typed in random text
            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            // The same handler serves all three custom list boxes; it finds the box through the
            // sender.
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            #endregion
        }
        #endregion

        #region Data binding values (Properties)

        /// <summary>
        /// The mapping key ties this property to the wizard binding by name, so the binding still
        /// works even if the text box is removed from the layout.
        /// </summary>
        [FieldMapper(MappingKeys.SupplierInvNoFrom)]
        public String SupplierInvNoFrom
        {
            // Blank or whitespace input is returned as null, so an empty box means no supplier
            // invoice bound.
            get { return txtPOFrom.Text.DefaultWhenBlank(null); }
            set { txtPOFrom.Text = value; }
        }

        [FieldMapper(MappingKeys.SupplierInvNoTo)]
        public String SupplierInvNoTo
        {
            get { return txtPOTo.Text.DefaultWhenBlank(null); }
            set { txtPOTo.Text = value; }
        }

        [FieldMapper(MappingKeys.Identifiers)]
        public String Identifiers
        {
            get { return txtIdentifiers.Text.DefaultWhenBlank(null); }
            set { txtIdentifiers.Text = value; }
        }

        [FieldMapper(MappingKeys.CustomList1)]
        public String CustomList1
        {
            // Only an item picked from the list counts; free text typed into the editable box
            // gives null here.
            get { return cmbCustom1.SelectedItem as String; }
            set { cmbCustom1.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList2)]
        public String CustomList2
        {
            get { return cmbCustom2.SelectedItem as String; }
            set { cmbCustom2.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList3)]
        public String CustomList3
        {
            get { return cmbCustom3.SelectedItem as String; }
            set { cmbCustom3.SelectedItem = value; }
        }

        #endregion

        #region Nested public types
        
        // hmnn.. this may look a little bit strange ..
        // but we need it so that we can have the data binding to the wizard even when
        // the users have deleted controls that are NOT needed.
        public enum MappingKeys
        {
            /// <summary>
            /// Each member must match a bound property name; renaming a member breaks that
            /// property's binding.
            /// </summary>
            SupplierInvNoFrom,
            SupplierInvNoTo,
            Identifiers,
            CustomList1,
            CustomList2,
            CustomList3
        } 
        #endregion

        #region Overriden methods (CustomControlHost)

        /// <summary>
        /// Engage when data binidng of the viewmodel is complete
        /// </summary>
        public override void CustomizableRoutine()
        {
            IRFCustomListDataModel customListDataModel = null;
            // A custom list model from the view model is preferred; the factory is used only when
            // the view model has none.
            ICustomFieldAndListDataModel hasPurchaseOrderCustomListDataModel = DataViewModel as ICustomFieldAndListDataModel;
            if (hasPurchaseOrderCustomListDataModel != null)
            {
                customListDataModel = hasPurchaseOrderCustomListDataModel.CustomListDataModel;
            }

            CustomListType customListType = CustomListType.Purchase;
            // Supplier summary and detail reports filter on supplier custom lists; every other
            // report uses purchase lists.
            if (DataViewModel is SupplierPurchaseSummaryDataViewModel
                || DataViewModel is SupplierPurchaseDetailDataViewModel)
            {
                customListType = CustomListType.Supplier;
            }

            if (customListDataModel == null)
            {
                RFCustomValuesDataModel customListValuesInfo = RFDataViewModelFactory.GetCustomValues(customListType);
                if (customListValuesInfo == null || customListValuesInfo.CustomListDataModel == null)
                {
                    // With no custom list data available, the labels and lists are left unloaded
                    // and the Identifiers visibility is not changed either.
                    return;
                }
                customListDataModel = customListValuesInfo.CustomListDataModel;
            }
            // The Identifiers field is shown only for supplier reports, because only those can set
            // the type to Supplier.
            LoadCustomLists(customListDataModel, customListType);
            //show or hide the Identifiers field according to the report
            pnlIdentifier.Visibility = txtIdentifiers.Visibility = customListType == CustomListType.Supplier
                ? Visibility.Visible
                : Visibility.Hidden;
        }

        /// <summary>
        /// Validate the View's userinputs.
        /// Called after the user navigates away from the View.
        /// </summary>
        /// <param name="viewIndex"></param>
        /// <returns></returns>
        public override bool ValidateView(int viewIndex)
        {
            // if there is existing text in the combobox and no selected item i.e., the user inputs something wrong
            // default an empty value in all our three dropdowns
            if (!String.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedItem == null)
            {
                // Text that matches no list item is cleared, so leaving the view never keeps a
                // value that was typed but not chosen from the list.
                cmbCustom1.Text = string.Empty;
            }
            if (!String.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedItem == null)
            {
                cmbCustom2.Text = string.Empty;
            }
            if (!String.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedItem == null)
            {
                cmbCustom3.Text = string.Empty;
            }
            // Always valid; invalid custom list text is cleared here rather than blocking
            // navigation.
            return true;
        }
        #endregion

        #region private methods

        #region Custom List(s)
        private void LoadCustomLists(IRFCustomListDataModel customListDataModel, CustomListType listType)
        {
            // Indexes 0 to 2 map to custom lists 1 to 3 of the chosen list type.
            customList1.Text = customListDataModel.GetLabel(listType, 0) + ":";
            customList2.Text = customListDataModel.GetLabel(listType, 1) + ":";
            customList3.Text = customListDataModel.GetLabel(listType, 2) + ":";

            LoadCustomListDesc(cmbCustom1, customListDataModel.GetValues(listType, 0));
            LoadCustomListDesc(cmbCustom2, customListDataModel.GetValues(listType, 1));
            LoadCustomListDesc(cmbCustom3, customListDataModel.GetValues(listType, 2));
        }


        private void LoadCustomListDesc(ItemsControl cbo, IEnumerable<string> customListValues)
        {
            // The list is cleared first so repeated loads never duplicate entries; a null value
            // set leaves the box empty.
            cbo.Items.Clear();

            // If the customlist values is null then we probably have not loaded the custom labels
            // as they are donw in a different thread - thus it is NULL
            if (customListValues != null)
            {
                foreach (string customListValue in customListValues)
                    cbo.Items.Add(customListValue);
            }
        }

        void customList_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // if the user selects a value from the list, then goes ahead and changes the text
            // i.e., text is NOT empty and selected Item is NULL
            // lost focus is cancelled and the text is selected
            var sendAndCombo = sender as RFRibbonComboBox;
            if (sendAndCombo != null && !String.IsNullOrEmpty(sendAndCombo.Text) && sendAndCombo.SelectedItem == null)
            {
                // Marking the event handled keeps focus in the combo box until the text matches a
                // list item or is cleared; the text is selected so the user can retype it.
                e.Handled = true;
                sendAndCombo.SelectText();
            }
        }
        #endregion
        
        #endregion
    }
}
