/*
 * Ribbon combo box listing the twelve periods of a financial year, where period 1 is the month the
 * financial year starts. The list is built once at initialization and period 1 is selected. The
 * two nullable properties read the selected item or select the first item whose period or month
 * matches. Setting null or a value that no item has clears the selection.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class FiscalPeriodComboBox : RFRibbonComboBox
    {
        public int? SelectedPeriod
        {
            get
            {
                var item = GetSelectedItem<FiscalPeriodFilterItem>();
                return (item == null) ? default(int?) : item.Period;
            }
            set
            {
                object item = null;
                if (value.HasValue) item = GetItems<FiscalPeriodFilterItem>().FirstOrDefault(i => i.Period == value.Value);
                SelectedItem = item;
            }
        }

        public int? SelectedMonth
        {
            get
            {
                var item = GetSelectedItem<FiscalPeriodFilterItem>();
                return (item == null) ? default(int?) : item.Month;
            }
            set
            {
                object item = null;
                if (value.HasValue) item = GetItems<FiscalPeriodFilterItem>().FirstOrDefault(i => i.Month == value.Value);
                SelectedItem = item;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // In the designer the start month is fixed at January, so the factory's financial-year
            // start date is read only at run time.
            var fiscalYearStartMonth = DesignerProperties.GetIsInDesignMode(this)
                ? 1
                : DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate.Month;

            // The year only makes a valid date; only the month number and month name are kept, and
            // AddMonths crosses into the next year as needed. With a start month of 7, periods 1
            // to 12 map to months 7 to 12 and then 1 to 6.
            var currentMonth = new DateTime(DateUtility.NowForClient().Year, fiscalYearStartMonth, 1);

            for (int i = 1; i <= 12; i++)
            {
                Items.Add(new FiscalPeriodFilterItem
                {
                    Period = i,
                    Month = currentMonth.Month,
                    PeriodString = currentMonth.ToString("MMMM")
                });
                currentMonth = currentMonth.AddMonths(1);
            }

            // Period 1 is always added, so the first fiscal month starts out selected.
            SelectedItem = GetItems<FiscalPeriodFilterItem>().FirstOrDefault(item => item.Period == 1);
        }
    }
}
