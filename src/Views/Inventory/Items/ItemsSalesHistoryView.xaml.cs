/*
 * Builds a sales history grid of 24 consecutive months starting one year before the current
 * financial year start. Each month gets three columns, for dollars sold, number sold and cost of
 * sales, so the grid has 72 in total. Every column binds one way to the row's ItemHistory entry at
 * the same month index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory.Items
{
    public partial class ItemsSalesHistoryView
    {
        protected ItemsSalesHistoryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as ItemsSalesHistoryDataViewModel; }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this start month is set before
        /// the loop builds the columns.
        /// </summary>
        private readonly DateTime _reportStart = RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(-1);

        private readonly Dictionary<int, string> _monthMapping = new Dictionary<int, string>
        {
            {1, "Jan"},
            {2, "Feb"},
            {3, "Mar"},
            {4, "Apr"},
            {5, "May"},
            {6, "Jun"},
            {7, "Jul"},
            {8, "Aug"},
            {9, "Sep"},
            {10, "Oct"},
            {11, "Nov"},
            {12, "Dec"}
        };

        public ItemsSalesHistoryView()
        {
            InitializeComponent();

            var currencyConverter = (IValueConverter)Resources["CurrencyConverter"];
            var quantityConverter = (IValueConverter)Resources["QuantityConverter"];

            // If the financial year starts in July, index 0 is July of the previous year and index
            // 23 is June of the current one.
            for (var index = 0; index < 24; index ++)
            {
                var currentMonth = _reportStart.AddMonths(index);

                AddColumn<ReportCurrencyColumn>(index, currentMonth.Month, "$ Sold", CreateBinding(index, "DollarsSold", currencyConverter));
                AddColumn<ReportQuantityColumn>(index, currentMonth.Month, "No. Sold", CreateBinding(index, "NumberSold", quantityConverter));
                AddColumn<ReportCurrencyColumn>(index, currentMonth.Month, "COS", CreateBinding(index, "CostOfSales", currencyConverter));
            }
        }

        private void AddColumn<TColumnType>(int index, int reportMonth, string postFix, Binding binding) where TColumnType : ReportColumn, new()
        {
            var columns = Columns;

            var column = new TColumnType
            {
                Binding = binding,
                Header = string.Format("{0} {1} {2}", _monthMapping[reportMonth], index <= 11 ? "LY" : "CY", postFix),
                Width = 100,
                CanUserHide = false
            };

            columns.Add(column);
        }

        private static Binding CreateBinding(int index, string field, IValueConverter converter)
        {
            // The path selects ItemHistory by position, so entry n must hold the figures for the
            // month n months after _reportStart.
            return new Binding(string.Format("ItemHistory[{0}].{1}", index, field))
                   {
                       Converter = converter,
                       Mode = BindingMode.OneWay

                   };
        }
    }
}
