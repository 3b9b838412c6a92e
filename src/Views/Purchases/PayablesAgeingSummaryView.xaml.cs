/*
 * Drives a WPF report view that lists supplier payables by ageing period in a grid whose rows can
 * be grouped, with footer totals and percentages for each group. The constructor hooks the grid's
 * row loading and each footer's Calc event. The five total handlers sum one amount across a group,
 * walking nested groups, and format it as currency. When multi-currency is on, the first row of
 * the group decides which currency the footer shows. The four percent footers divide a period
 * total by the group's overall total. Cell drilldown checks the event kind, the clicked cell and
 * the field's value, then hands the request to the data view model.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for PayablesAgeingSummaryView.xaml
    /// </summary>
    public partial class PayablesAgeingSummaryView : ReportView
    {        
        #region Properties (1) 
        /// <summary>
        /// Typed view of the base DataViewModel; it is null whenever the view model is missing or
        /// of another type, so callers check it before use.
        /// </summary>
        private PayablesAgeingSummaryDataViewModel PayablesDataViewModel => DataViewModel as PayablesAgeingSummaryDataViewModel;
        #endregion Properties     

        public PayablesAgeingSummaryView()
            : base()
        {
            // The named elements below are created here from the XAML, so the event hookups must
            // come after this call.
            InitializeComponent();

            // Runs as each grid row is created, so every row shown is reset before its group
            // footers read it.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            // Each footer control raises Calc when it needs its text, and the handler writes the
            // result into CalculationOutput.
            TotalAmount.Calc += TotalAmount_Calc;

            TotalPeriod1.Calc += TotalPeriod1_Calc;
            TotalPeriod2.Calc += TotalPeriod2_Calc;
            TotalPeriod3.Calc += TotalPeriod3_Calc;
            TotalPeriod4.Calc += TotalPeriod4_Calc;

            // The percent footers reuse the same group totals as the amount footers, dividing one
            // period by the overall total.
            PercentPeriod1.Calc += PercentPeriod1_Calc;
            PercentPeriod2.Calc += PercentPeriod2_Calc;
            PercentPeriod3.Calc += PercentPeriod3_Calc;
            PercentPeriod4.Calc += PercentPeriod4_Calc;
        }

        void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows that hold anything other than a payables data model are left alone.
            var item = e.Row.Item as RFPayablesAgeingSummaryDataModel;
            if (item == null)
                return;

            // Rows start out in the report's own currency. The footer handlers read this flag on a
            // group's first row and pass a null currency when it is not true.
            item.IsUsingOriginalCurrency = false;
        }

        #region Methods

        /// <summary>
        /// Does nothing until a payables view model is attached. The report date is set only when
        /// AsOf has a value, but the column headers are always refreshed.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (PayablesDataViewModel != null)
            {
                if (PayablesDataViewModel.AsOf != null)
                    SetReportDateField(PayablesDataViewModel.AsOf.Value);

                // Title indexes are zero based, so index 0 heads the first period column and index
                // 3 heads the fourth.
                colperiod1.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(0);
                colperiod2.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(1);
                colperiod3.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(2);
                colperiod4.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(3);


                // The custom list and custom field columns take their headers the same way,
                // indexes 0 to 2 for columns 1 to 3.
                colCustomList1.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(0);
                colCustomList2.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(1);
                colCustomList3.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(2);
                colCustomField1.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(0);
                colCustomField2.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(1);
                colCustomField3.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(2);
            }
        }

        /// <summary>
        /// Sums TotalAmountDue over the group and first formats it with the current culture's "c"
        /// currency format. That text stays unless multi-currency is on and a data row is found.
        /// </summary>
        private void TotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal result = TotalCalc(e.Group);
            e.CalculationOutput = result.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency == true)
            {
                // A group holds either rows or subgroups. If the first item is not a row, the
                // first row of the first subgroup is used, looking one level down only. For
                // example, in Supplier > Region > rows, the first Region's first row is picked.
                var item = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (item != null)
                {
                    // The first row's flag applies to the whole group. A false or null flag passes
                    // a null currency, and only an explicit true passes that row's Currency to the
                    // conversion.
                    e.CalculationOutput = (item.IsUsingOriginalCurrency != true) ? RFDataViewModelFactory.GetForeignCurrencyAmount(null, result) : RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, result);
                }
            }
        }

        /// <summary>
        /// Same pattern as the total footer, but over Period1 amounts.
        /// </summary>
        private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal result = TotalPeriod1Calc(e.Group);
            e.CalculationOutput = result.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency == true)
            {
                var item = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (item != null)
                {
                    e.CalculationOutput = (item.IsUsingOriginalCurrency != true) ? RFDataViewModelFactory.GetForeignCurrencyAmount(null, result) : RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, result);
                }
            }
        }

        /// <summary>
        /// Same pattern over Period2 amounts.
        /// </summary>
        private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal result = TotalPeriod2Calc(e.Group);
            e.CalculationOutput = result.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency == true)
            {
                var item = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (item != null)
                {
                    e.CalculationOutput = (item.IsUsingOriginalCurrency != true) ? RFDataViewModelFactory.GetForeignCurrencyAmount(null, result) : RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, result);
                }
            }
        }

        /// <summary>
        /// Same pattern over Period3 amounts.
        /// </summary>
        private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal result = TotalPeriod3Calc(e.Group);
            e.CalculationOutput = result.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency == true)
            {
                var item = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (item != null)
                {
                    e.CalculationOutput = (item.IsUsingOriginalCurrency != true) ? RFDataViewModelFactory.GetForeignCurrencyAmount(null, result) : RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, result);
                }
            }
        }

        /// <summary>
        /// Same pattern over Period4 amounts.
        /// </summary>
        private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal result = TotalPeriod4Calc(e.Group);
            e.CalculationOutput = result.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency == true)
            {
                var item = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (item != null)
                {
                    e.CalculationOutput = (item.IsUsingOriginalCurrency != true) ? RFDataViewModelFactory.GetForeignCurrencyAmount(null, result) : RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, result);
                }
            }
        }

        /// <summary>
        /// Both totals are recomputed here by walking the whole group, separately from the amount
        /// footers. For example, Period1 rows of 100 and 150 against totals of 1000 give
        /// CalcPercentage(250, 1000).
        /// </summary>
        private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal p1Total = TotalPeriod1Calc(e.Group);
            decimal t = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(p1Total, t);
        }

        /// <summary>
        /// Same as the first percent footer, using Period2 over the group total.
        /// </summary>
        private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal p2Total = TotalPeriod2Calc(e.Group);
            decimal t = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(p2Total, t);
        }

        /// <summary>
        /// Same as the first percent footer, using Period3 over the group total.
        /// </summary>
        private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal p3Total = TotalPeriod3Calc(e.Group);
            decimal t = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(p3Total, t);
        }

        /// <summary>
        /// Same as the first percent footer, using Period4 over the group total.
        /// </summary>
        private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal p4Total = TotalPeriod4Calc(e.Group);
            decimal t = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(p4Total, t);
        }

        //Totals
        private decimal TotalPeriod1Calc(CollectionViewGroup group)
        {
            // A null or empty group contributes 0, which also ends the recursion at empty
            // subgroups.
            if (group == null || group.Items.Count == 0)
                return 0;
            decimal total = 0;

            foreach (var item in group.Items)
            {
                // Subgroups are summed recursively, so an outer footer counts rows at any depth. A
                // row of 100 beside a subgroup with rows of 50 and 25 gives 175. Items of any
                // other type add nothing.
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod1Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).Period1;
                }
            }
            return total;
        }

        private decimal TotalPeriod2Calc(CollectionViewGroup group)
        {
            // Same recursion as the Period1 total, reading Period2.
            if (group == null || group.Items.Count == 0)
                return 0;
            decimal total = 0;

            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod2Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).Period2;
                }
            }
            return total;
        }

        private decimal TotalPeriod3Calc(CollectionViewGroup group)
        {
            // Same recursion as the Period1 total, reading Period3.
            if (group == null || group.Items.Count == 0)
                return 0;
            decimal total = 0;

            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod3Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).Period3;
                }
            }
            return total;
        }

        private decimal TotalPeriod4Calc(CollectionViewGroup group)
        {
            // Same recursion as the Period1 total, reading Period4.
            if (group == null || group.Items.Count == 0)
                return 0;
            decimal total = 0;

            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod4Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).Period4;
                }
            }
            return total;
        }

        private decimal TotalCalc(CollectionViewGroup group)
        {

            // Sums TotalAmountDue through nested groups. It feeds the total footer and is the
            // divisor for all four percent footers.
            if (group == null || group.Items.Count == 0)
                return 0;
            decimal total = 0;

            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalCalc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).TotalAmountDue;
                }
            }
            return total;
        }

        /// <summary>
        /// Decides whether a clicked cell can drill down. Amount, name and payment-statistics
        /// columns always can. Date columns need a value, and text columns need a non-empty string.
        /// Unknown column names and objects that are not payables rows return false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(String columnName, Object dataModel)
        {
            RFPayablesAgeingSummaryDataModel payable = dataModel as RFPayablesAgeingSummaryDataModel;
            if (payable == null)
                return false;

            switch (columnName)
            {
                case "TotalAmountDue":
                case "CardName":
                case "Period1":
                case "Period2":
                case "Period3":
                case "Period4":
                case "AvgDaysToPay":
                case "HighestBillAmount":
                case "HighestPayablesBalance":
                    return true;
                case "SupplierSince":
                    return payable.SupplierSince != null;
                case "LastPurchaseDate":
                    return payable.LastPurchaseDate != null;
                case "LastPaymentDate":
                    return payable.LastPaymentDate != null;
                case "CustomList1":
                    return !String.IsNullOrEmpty(payable.CustomList1);
                case "CustomList2":
                    return !String.IsNullOrEmpty(payable.CustomList2);
                case "CustomList3":
                    return !String.IsNullOrEmpty(payable.CustomList3);
                case "CustomField1":
                    return !String.IsNullOrEmpty(payable.CustomField1);
                case "CustomField2":
                    return !String.IsNullOrEmpty(payable.CustomField2);
                case "CustomField3":
                    return !String.IsNullOrEmpty(payable.CustomField3);
                case "Address1Contact":
                    return !String.IsNullOrEmpty(payable.Address1Contact);
                case "Address1Phone1":
                    return !String.IsNullOrEmpty(payable.Address1Phone1);
                case "Address1Address":
                    return !String.IsNullOrEmpty(payable.Address1Address);
                case "Address1Email":
                    return !String.IsNullOrEmpty(payable.Address1Email);
                case "Address2Contact":
                    return !String.IsNullOrEmpty(payable.Address2Contact);
                case "Address2Phone1":
                    return !String.IsNullOrEmpty(payable.Address2Phone1);
                case "Address2Address":
                    return !String.IsNullOrEmpty(payable.Address2Address);
                case "Address2Email":
                    return !String.IsNullOrEmpty(payable.Address2Email);
                case "TaxIdNumber":
                    return !String.IsNullOrEmpty(payable.TaxIdNumber);
                case "LastPurchaseIdentifier":
                    return !String.IsNullOrEmpty(payable.LastPurchaseIdentifier);
                case "LastPaymentIdentifier":
                    return !String.IsNullOrEmpty(payable.LastPaymentIdentifier);
                case "CardIdentifier":
                    return !String.IsNullOrEmpty(payable.CardIdentifier);
                default:
                    return false;
            }
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drilldowns that carry the record event-args type are handled.
            // Header, footer or other drilldown kinds are ignored.
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord
                || drillDownArgs is ReportDataRecordDrilldownEventArgs == false)
                return;

            string columnName;
            RFPayablesAgeingSummaryDataModel dataModel;
            // Resolves the clicked column name and its row. If this fails, the drilldown stops
            // silently.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                return;

            if (dataModel == null) return;

            // Applies the same per-column rule used to mark cells as drillable, so a click on an
            // empty date or text cell does nothing.
            if (!IsCellDrilldownEnable(columnName, dataModel)) return;

            // The view model decides what to open from the column name and the row.
            PayablesDataViewModel.DrillDown(columnName, dataModel);
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handler runs first. The payables check below then reads the view model as
            // it stands after that call.
            base.OnViewDataContextChanged(e);

            // Group styles are refreshed only when the report properties are the payables ageing
            // summary type.
            if (PayablesDataViewModel?.ReportDataViewProperties is PayablesAgeingSummaryDataViewProperties)
            {
                UpdateGroupStyles(false);
            }
        }
        #endregion Methods         
    }
}
