/*
 * Fills three custom-list combo boxes with labels and values for either item or supplier custom
 * lists, and exposes each selection as a string property tagged with a mapping key. The
 * constructor shows the currency tab only when multi-currency is enabled. CustomizableRoutine
 * first picks the list type from the view model's concrete type. It then takes the list model from
 * the view model when it implements ICustomFieldAndListDataModel, or otherwise fetches one from
 * the factory, before filling slots 0, 1 and 2. ValidateView always returns true.
 */
using System.Collections.Generic;
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    public partial class AnalysePurchasesBaseAdditionalFilterView
    {
        public AnalysePurchasesBaseAdditionalFilterView()
        {
            InitializeComponent();
            // Hidden, unlike Collapsed, still reserves the tab's layout space when multi-currency
            // is off.
            tabCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Hidden;
        }

        public override void CustomizableRoutine()
        {
            IRFCustomListDataModel customListDataModel = null;
            if (DataViewModel is ICustomFieldAndListDataModel)
            {
                customListDataModel = (((ICustomFieldAndListDataModel)DataViewModel).CustomListDataModel);
            }
            // Item lists are the default; only the two supplier analyse-purchases view models
            // switch to supplier lists. For example, a
            // SupplierAnalysePurchasesFYComparisonDataViewModel gets CustomListType.Supplier.
            var customListType = CustomListType.Item;
            if (DataViewModel is SupplierAnalysePurchasesDataViewModel || DataViewModel is SupplierAnalysePurchasesFYComparisonDataViewModel)
            {               
                customListType = CustomListType.Supplier;
            }
            // This is the fallback when the view model supplies no list model or a null one, and
            // the factory is asked only for the chosen list type. If that also yields nothing, the
            // method returns and leaves the labels and combos unchanged.
            if (customListDataModel == null)
            {
                var dataModel = RFDataViewModelFactory.GetCustomValues(new[] { customListType });
                if (dataModel == null || dataModel.CustomListDataModel == null) return;
                customListDataModel = dataModel.CustomListDataModel;
            }
            LoadCustomLists(customListDataModel, customListType);
        }

        /// <summary>
        /// Slots 0, 1 and 2 feed labels and combos 1, 2 and 3 in that order. Each label gets a
        /// trailing colon, so a null label text still shows ":".
        /// </summary>
        private void LoadCustomLists(IRFCustomListDataModel customListDataModel, CustomListType listType)
        {
            lblCustomList1.Text = customListDataModel.GetLabel(listType, 0) + ":";
            lblCustomList2.Text = customListDataModel.GetLabel(listType, 1) + ":";
            lblCustomList3.Text = customListDataModel.GetLabel(listType, 2) + ":";
            LoadCustomListDesc(cmbCustom1, customListDataModel.GetValues(listType, 0));
            LoadCustomListDesc(cmbCustom2, customListDataModel.GetValues(listType, 1));
            LoadCustomListDesc(cmbCustom3, customListDataModel.GetValues(listType, 2));
        }

        public enum MappingKeys
        {
            Currency,
            CustomList1,
            CustomList2,
            CustomList3,
        }

        /// <summary>
        /// Values line up with tab indexes: CustomLists is index 0 and Currency is index 1. Unknown
        /// covers SelectedIndex -1, which means no tab is selected.
        /// </summary>
        private enum Tabs
        {
            Unknown = -1,
            CustomLists,
            Currency
        }

        private Tabs SelectedTab
        {
            get { return uiTabControl.SelectedIndex < 0 ? Tabs.Unknown : (Tabs)uiTabControl.SelectedIndex; }
        }

        public override bool ValidateView(int viewIndex)
        {
            return true;
        }

        /// <summary>
        /// The getter returns null when nothing is selected, because `as string` turns a null or
        /// non-string item into null.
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
        /// Clearing first means a repeated load replaces the entries instead of appending to them.
        /// A null value list leaves the combo empty.
        /// </summary>
        private void LoadCustomListDesc(System.Windows.Controls.ItemsControl cbo, IEnumerable<string> customListValues)
        {
            cbo.Items.Clear();
            if (customListValues == null) return;
            foreach (var listValue in customListValues)
            {
                cbo.Items.Add(listValue);
            }
        }
    }
}
