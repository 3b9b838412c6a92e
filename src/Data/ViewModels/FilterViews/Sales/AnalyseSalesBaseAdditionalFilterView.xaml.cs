/*
 * Hosts three custom-list combo boxes and their labels as an additional filter panel for sales
 * reports, and decides whether currency options are shown. CustomizableRoutine works out which
 * custom list type applies to the current data view model, takes the list data from that model or
 * else from the factory, and fills the labels and combos from it. The three selections are exposed
 * as string properties tagged with FieldMapper keys. Currency visibility starts from the
 * multi-currency setting and is narrowed for ledger, reimbursable-expense, tax summary and item
 * view models.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    /// <summary>
    /// Interaction logic for AnalyseSalesBaseAdditionalFilterView.xaml
    /// </summary>
    public partial class AnalyseSalesBaseAdditionalFilterView : CustomControlHost
    {
        /// <summary>
        /// Recomputed in CustomizableRoutine; the constructor value only stands until that routine
        /// runs.
        /// </summary>
        public Visibility CurrencyVisibility { get; internal set; }

        public AnalyseSalesBaseAdditionalFilterView()
        {
            // Set before InitializeComponent, so the value exists when the XAML is loaded.
            CurrencyVisibility = RFDataViewModelFactory.UseMultiCurrency
                                    ? Visibility.Visible
                                    : Visibility.Collapsed;

            InitializeComponent();
        }

        public override void CustomizableRoutine()
        {
            // set the custom list data
            IRFCustomListDataModel customListDataModel = null;
            // A view model that carries its own custom list data takes precedence over the factory
            // lookup below.
            if (DataViewModel is ICustomFieldAndListDataModel)
            {
                customListDataModel = ((ICustomFieldAndListDataModel)DataViewModel).CustomListDataModel;
            }

            // These three view models never show currency, whatever the multi-currency setting.
            if (DataViewModel is CustomerLedgerDataViewModel
                || DataViewModel is CustomerReimbursableExpensesDataViewModel
                || DataViewModel is ReceivablesSummaryWithTaxDataViewModel)
            {
                CurrencyVisibility = Visibility.Collapsed;
            }
            else
            {
                CurrencyVisibility = RFDataViewModelFactory.UseMultiCurrency
                                     ? Visibility.Visible
                                     : Visibility.Collapsed;
            }

            // Job is the default list type; for example a customer ledger view model matches
            // neither branch below and keeps Job.
            var listType = CustomListType.Job;
            if (DataViewModel is SalesPersonAnalyseSalesDataViewModel
                || DataViewModel is SalesPersonAnalyseSalesFYComparisonDataViewModel
                || DataViewModel is SalesPersonAnalyseSalesMultiPeriodDataViewModel
                || DataViewModel is SalesCustomerPaymentDataViewModel)
            {
                listType = CustomListType.Salesperson;
            }
            else if (DataViewModel is ItemAnalyseSalesDataViewModel
                || DataViewModel is ItemAnalyseSalesFYComparisonDataViewModel
                || DataViewModel is ItemAnalyseSalesMultiPeriodDataViewModel)
            {
                listType = CustomListType.Item;
                // Item view models switch to the Item list and also hide currency, overriding the
                // result set above.
                CurrencyVisibility = Visibility.Collapsed;
            }

            if (customListDataModel == null)
            {
                var rfCustomValuesDataModel = RFDataViewModelFactory.GetCustomValues(listType);

                if (rfCustomValuesDataModel == null || rfCustomValuesDataModel.CustomListDataModel == null)
                {
                    // Returning here leaves the labels and combos unchanged, though
                    // CurrencyVisibility has already been updated.
                    return;
                }

                customListDataModel = rfCustomValuesDataModel.CustomListDataModel;
            }

            LoadCustomLists(customListDataModel, listType);
        }

        /// <summary>
        /// Fills the three slots by index 0, 1 and 2 of the chosen list type, appending a colon to
        /// each label, so an empty label shows as ":".
        /// </summary>
        private void LoadCustomLists(IRFCustomListDataModel customListDataModel, CustomListType listType)
        {
            Custom1.Text = customListDataModel.GetLabel(listType, 0) + ":";
            Custom2.Text = customListDataModel.GetLabel(listType, 1) + ":";
            Custom3.Text = customListDataModel.GetLabel(listType, 2) + ":";

            LoadCustomListDesc(cmbCustom1, customListDataModel.GetValues(listType, 0));
            LoadCustomListDesc(cmbCustom2, customListDataModel.GetValues(listType, 1));
            LoadCustomListDesc(cmbCustom3, customListDataModel.GetValues(listType, 2));
        }

        public override bool ValidateView(int viewIndex)
        {
            // No check is made for any view index; the panel always passes validation.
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

        private void LoadCustomListDesc(ItemsControl cbo, IEnumerable<string> customListValues)
        {
            // Clearing first means repeated calls replace the entries rather than add to them.
            cbo.Items.Clear();
            if (customListValues == null)
            {
                // A null value list leaves the combo empty after the clear above.
                return;
            }
            foreach (var s in customListValues)
            {
                cbo.Items.Add(s);
            }
        }

        /// <summary>
        /// Keys used by the FieldMapper attributes to identify the three custom list properties.
        /// </summary>
        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }
    }
}
