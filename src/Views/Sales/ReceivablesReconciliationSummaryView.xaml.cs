#pragma warning disable 1591

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales {
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using VALNEVIK.Huxley.RF.API.Core.General;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    
    
    /// <summary>
    /// ReceivablesReconciliationSummaryView
    /// </summary>
    public partial class ReceivablesReconciliationSummaryView : VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView {
        
        /// <summary>
        /// Null when the data view model is not the receivables type. SetBaseReportFields and
        /// OnViewDataContextChanged then skip their work.
        /// </summary>
        private VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales.ReceivablesReconciliationSummaryDataViewModel ReceivablesDataViewModel
        {
            get
            {
                return DataViewModel as VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales.ReceivablesReconciliationSummaryDataViewModel;
            }
        }

        public ReceivablesReconciliationSummaryView()
        {
            InitializeComponent();
            // Each row is set to its non-original-currency state as the grid loads it, so footers
            // that take their currency from that row pass a null currency.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            // The four grand footers show only when multi-currency is off.
            // OnViewDataContextChanged later sets the total and percent footers from
            // HideFooterTotal, whatever this gave.
            groupGrandTotal.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupGrandPercent.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupAccountBalance.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupOutOfBalance.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            // Footer text is computed on demand by these handlers from the group tree, not from
            // stored totals.
            TotalAmount.Calc += TotalAmount_Calc;
            TotalPeriod1.Calc += TotalPeriod1_Calc;
            TotalPeriod2.Calc += TotalPeriod2_Calc;
            TotalPeriod3.Calc += TotalPeriod3_Calc;
            TotalPeriod4.Calc += TotalPeriod4_Calc;
            PercentPeriod1.Calc += PercentPeriod1_Calc;
            PercentPeriod2.Calc += PercentPeriod2_Calc;
            PercentPeriod3.Calc += PercentPeriod3_Calc;
            PercentPeriod4.Calc += PercentPeriod4_Calc;
            footerBalance.Calc += footerBalance_Calc;
            footerOutOfBalance.Calc += footerOutOfBalance_Calc;
        }

        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var item = e.Row.Item as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel;
            if (item == null) return;
            item.IsUsingOriginalCurrency = false;
        }

        protected override void SetBaseReportFields()
        {
            if (ReceivablesDataViewModel != null)
            {
                #region Heading
                // Without an AsOf date the report date field is left as it is.
                if (ReceivablesDataViewModel.AsOf != null)
                    SetReportDateField(ReceivablesDataViewModel.AsOf.Value);
                #endregion

                #region Columns title
                // Title indexes are one below the column suffix: periods use 0 to 3, and custom
                // lists and fields use 0 to 2.
                this.colperiod1.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(0);
                this.colperiod2.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(1);
                this.colperiod3.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(2);
                this.colperiod4.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(3);
                this.colCustomList1.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(0);
                this.colCustomList2.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(1);
                this.colCustomList3.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(2);
                this.colCustomField1.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(0);
                this.colCustomField2.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(1);
                this.colCustomField3.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(2);
                #endregion
            }
        }

        #region Footer Calcs
        private void TotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Formatted first with the current culture's currency format. In multi-currency mode
            // this text is replaced once a row is found.
            var amount = TotalCalc(e.Group);

            e.CalculationOutput = amount.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // The currency row is the group's first item, or the first item of its first
                // subgroup. With deeper nesting no row is found and the plain currency text stays.
                // The cast throws if the first item is neither a row nor a group.
                var item = e.Group.Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel
                           ?? ((System.Windows.Data.CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel;
                if (item != null)
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, amount)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount(null, amount);
            }
        }

        private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amount = TotalPeriod1Calc(e.Group);

            e.CalculationOutput = amount.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // Same first-row currency lookup as in TotalAmount_Calc.
                var item = e.Group.Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel
                           ?? ((System.Windows.Data.CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel;
                if (item != null)
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, amount)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount(null, amount);
            }
        }

        private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amount = TotalPeriod2Calc(e.Group);

            e.CalculationOutput = amount.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var item = e.Group.Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel
                           ?? ((System.Windows.Data.CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel;
                if (item != null)
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, amount)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount(null, amount);
            }
        }

        private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amount = TotalPeriod3Calc(e.Group);

            e.CalculationOutput = amount.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var item = e.Group.Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel
                           ?? ((System.Windows.Data.CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel;
                if (item != null)
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, amount)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount(null, amount);
            }
        }

        private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amount = TotalPeriod4Calc(e.Group);

            e.CalculationOutput = amount.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var item = e.Group.Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel
                           ?? ((System.Windows.Data.CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel;
                if (item != null)
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, amount)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount(null, amount);
            }
        }

        private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amount = TotalPeriod1Calc(e.Group);
            var total = TotalCalc(e.Group);
            // The period amount is set against the group's total due; for example, a period of 250
            // against a total of 1,000 passes 250 and 1,000.
            e.CalculationOutput = CalculationUtility.CalcPercentage(amount, total);
        }

        private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amount = TotalPeriod2Calc(e.Group);
            var total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(amount, total);
        }

        private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amount = TotalPeriod3Calc(e.Group);
            var total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(amount, total);
        }

        private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amount = TotalPeriod4Calc(e.Group);
            var total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(amount, total);
        }

        /// <summary>
        /// Recursive sum over nested groups. A null or empty group counts as 0, and items that are
        /// neither groups nor rows are skipped.
        /// </summary>
        private decimal TotalPeriod1Calc(System.Windows.Data.CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is System.Windows.Data.CollectionViewGroup)
                    total += TotalPeriod1Calc(item as System.Windows.Data.CollectionViewGroup);
                else if (item is VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel)
                    total += (item as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel).Period1;
            }
            return total;
        }

        private decimal TotalPeriod2Calc(System.Windows.Data.CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is System.Windows.Data.CollectionViewGroup)
                    total += TotalPeriod2Calc(item as System.Windows.Data.CollectionViewGroup);
                else if (item is VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel)
                    total += (item as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel).Period2;
            }
            return total;
        }

        private decimal TotalPeriod3Calc(System.Windows.Data.CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is System.Windows.Data.CollectionViewGroup)
                    total += TotalPeriod3Calc(item as System.Windows.Data.CollectionViewGroup);
                else if (item is VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel)
                    total += (item as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel).Period3;
            }
            return total;
        }

        private decimal TotalPeriod4Calc(System.Windows.Data.CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is System.Windows.Data.CollectionViewGroup)
                    total += TotalPeriod4Calc(item as System.Windows.Data.CollectionViewGroup);
                else if (item is VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel)
                    total += (item as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel).Period4;
            }
            return total;
        }

        /// <summary>
        /// For example, a group holding a subgroup with rows of 100 and 50, plus a direct row of
        /// 25, totals 175.
        /// </summary>
        private decimal TotalCalc(System.Windows.Data.CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is System.Windows.Data.CollectionViewGroup)
                    total += TotalCalc(item as System.Windows.Data.CollectionViewGroup);
                else if (item is VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel)
                    total += (item as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel).TotalAmountDue;
            }
            return total;
        }

        /// <summary>
        /// Not a sum: a leaf group returns its first row's AccountBalance.
        /// </summary>
        private decimal AmountBalanceCalc(System.Windows.Data.CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is System.Windows.Data.CollectionViewGroup)
                    total = AmountBalanceCalc(item as System.Windows.Data.CollectionViewGroup);
                else if (item is VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel)
                {
                    total = (item as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel).AccountBalance;
                    return total;
                }
            }
            return total;
        }

        private void footerBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amount = AmountBalanceCalc(e.Group);

            e.CalculationOutput = amount.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var item = e.Group.Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel
                           ?? ((System.Windows.Data.CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel;
                if (item != null)
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, amount)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount(null, amount);
            }
        }

        private void footerOutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var accountBalance = AmountBalanceCalc(e.Group);
            // Out of balance is total due minus account balance: 1,200 due against a balance of
            // 1,000 shows 200.
            var amount = TotalCalc(e.Group) - accountBalance;

            e.CalculationOutput = amount.ToString("c");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var item = e.Group.Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel
                           ?? ((System.Windows.Data.CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel;
                if (item != null)
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                        ? RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, amount)
                        : RFDataViewModelFactory.GetForeignCurrencyAmount(null, amount);
            }
        }
        #endregion

        /// <summary>
        /// Amount and period columns, CardName, VolumeDiscount and AvgDaysToPay always allow
        /// drilldown. Other listed columns allow it only when the row has a value, and unlisted
        /// columns never do.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var item = dataModel as VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel;
            if (item == null)
                return false;

            switch (columnName)
            {
                case "TotalAmountDueString":
                case "Period1String":
                case "Period2String":
                case "Period3String":
                case "Period4String":
                case "CardName":
                case "VolumeDiscount":
                case "AvgDaysToPay":
                    return true;
                case "CustomList1":
                    return string.IsNullOrEmpty(item.CustomList1) == false;
                case "CustomList2":
                    return string.IsNullOrEmpty(item.CustomList2) == false;
                case "CustomList3":
                    return string.IsNullOrEmpty(item.CustomList3) == false;
                case "CustomerSince":
                    return item.CustomerSince.HasValue;
                case "LastSaleDate":
                    return item.LastSaleDate.HasValue;
                case "LastPaymentDate":
                    return item.LastPaymentDate.HasValue;
                case "CardIdentifier":
                    return string.IsNullOrEmpty(item.CardIdentifier) == false;
                case "CustomField1":
                    return string.IsNullOrEmpty(item.CustomField1) == false;
                case "CustomField2":
                    return string.IsNullOrEmpty(item.CustomField2) == false;
                case "CustomField3":
                    return string.IsNullOrEmpty(item.CustomField3) == false;
                case "Address1Contact":
                    return string.IsNullOrEmpty(item.Address1Contact) == false;
                case "Address1Phone1":
                    return string.IsNullOrEmpty(item.Address1Phone1) == false;
                case "Address1Address":
                    return string.IsNullOrEmpty(item.Address1Address) == false;
                case "Address1Email":
                    return string.IsNullOrEmpty(item.Address1Email) == false;
                case "Address2Contact":
                    return string.IsNullOrEmpty(item.Address2Contact) == false;
                case "Address2Phone1":
                    return string.IsNullOrEmpty(item.Address2Phone1) == false;
                case "Address2Address":
                    return string.IsNullOrEmpty(item.Address2Address) == false;
                case "Address2Email":
                    return string.IsNullOrEmpty(item.Address2Email) == false;
                case "TaxIdNumber":
                    return string.IsNullOrEmpty(item.TaxIdNumber) == false;
                case "HighestInvoiceAmountString":
                    return string.IsNullOrEmpty(item.HighestInvoiceAmountString) == false;
                case "HighestReceivablesBalanceString":
                    return string.IsNullOrEmpty(item.HighestReceivablesBalanceString) == false;
                case "LastSaleIdentifier":
                    return string.IsNullOrEmpty(item.LastSaleIdentifier) == false;
                case "LastPaymentIdentifier":
                    return string.IsNullOrEmpty(item.LastPaymentIdentifier) == false;
                default:
                    return false;
            }
        }

        internal override void OnReportDrilldown(VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.DrilldownType.DataRecord
                && drillDownArgs is VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDataRecordDrilldownEventArgs)
            {
                #region Valid for drilldown in datarecord
                string cellName;
                VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.RFReceivablesReconciliationSummaryDataModel dataModel = null;

                // Both checks must pass before any window opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out cellName, out dataModel))
                    return;
                if (!IsCellDrilldownEnable(cellName, dataModel))
                    return;

                // Columns without a case of their own, such as CardName, use these defaults: the
                // customer card's Profile detail for the row's CardId.
                var viewType = VALNEVIK.Huxley.UI.API.Base.UIViewType.CardDetailView;
                object[] arguments = { VALNEVIK.Huxley.API.Entities.CardType.Customer, VALNEVIK.Huxley.UI.API.Enums.CardDetailType.Profile };
                var cardType = dataModel.GetType();
                var existingId = dataModel.CardId;

                VALNEVIK.Huxley.UI.Model.Facades.FindTransactions.FindTransactionsSearchFilter searchFilter;
                searchFilter = new VALNEVIK.Huxley.UI.Model.Facades.FindTransactions.FindTransactionsSearchFilter();

                switch (cellName)
                {
                    case "LastSaleIdentifier":
                        // With no event id, the click does nothing.
                        if (dataModel.LastSaleEventId != null)
                        {
                            VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.LastSaleEventId.Value);
                        }
                        return;
                    case "LastPaymentIdentifier":
                        if (dataModel.LastPaymentEventId != null)
                        {
                            VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.LastPaymentEventId.Value);
                        }
                        return;
                    case "TotalAmountDueString":
                    case "Period1String":
                    case "Period2String":
                    case "Period3String":
                    case "Period4String":
                        // Every amount column opens the same receivables analysis for the row's
                        // Id.
                        var showReceivablesAnalysis = new VALNEVIK.Huxley.RF.Reports.Commands.ShowReceivableAnalysisWindowCommand(dataModel.Id);
                        showReceivablesAnalysis.Execute();
                        return;
                    case "BalanceDueString":
                    case "Period1DetailString":
                    case "Period2DetailString":
                    case "Period3DetailString":
                    case "Period4DetailString":
                        // Here the row's Id, not its CardId, identifies the record.
                        existingId = dataModel.Id;

                        // Stops when no business event is found for the Id. Otherwise the
                        // transaction search is filtered to that invoice.
                        if (RFDataViewModelFactory.CheckAvailableBusinessEvent(existingId) == null) return;

                        viewType = VALNEVIK.Huxley.UI.API.Base.UIViewType.FindTransactionsView;
                        searchFilter.InvoiceID = dataModel.Id;

                        arguments = new object[] { searchFilter, VALNEVIK.Huxley.UI.API.Enums.FindTransactionsType.Receivables };
                        RFDataViewModelFactory.ShowUIWindow(viewType, cardType, existingId, VALNEVIK.Huxley.UI.API.Base.EditMode.Read, arguments);
                        return;
                    case "CustomList1":
                    case "CustomList2":
                    case "CustomList3":
                    case "CustomField1":
                    case "CustomField2":
                    case "CustomField3":
                        {
                            // Custom lists and fields open the card's Additional detail, billing
                            // fields its Billing detail, and history fields its Statistics detail.
                            arguments = new object[] { VALNEVIK.Huxley.API.Entities.CardType.Customer, VALNEVIK.Huxley.UI.API.Enums.CardDetailType.Additional };
                            RFDataViewModelFactory.ShowUIWindow(viewType, cardType, existingId, VALNEVIK.Huxley.UI.API.Base.EditMode.Read, arguments);
                            return;
                        }
                    case "CustomerTerms":
                    case "TaxIdNumber":
                    case "VolumeDiscount":
                        {
                            arguments = new object[] { VALNEVIK.Huxley.API.Entities.CardType.Customer, VALNEVIK.Huxley.UI.API.Enums.CardDetailType.Billing };
                            RFDataViewModelFactory.ShowUIWindow(viewType, cardType, existingId, VALNEVIK.Huxley.UI.API.Base.EditMode.Read, arguments);
                            return;
                        }
                    case "CustomerSince":
                    case "AvgDaysToPay":
                    case "LastSaleDate":
                    case "HighestInvoiceAmountString":
                    case "HighestReceivablesBalanceString":
                    case "LastPaymentDate":
                        {
                            arguments = new object[] { VALNEVIK.Huxley.API.Entities.CardType.Customer, VALNEVIK.Huxley.UI.API.Enums.CardDetailType.Statistics };
                            RFDataViewModelFactory.ShowUIWindow(viewType, cardType, existingId, VALNEVIK.Huxley.UI.API.Base.EditMode.Read, arguments);
                            return;
                        }
                }

                RFDataViewModelFactory.ShowUIWindow(viewType, cardType, existingId, VALNEVIK.Huxley.UI.API.Base.EditMode.Read, arguments);

                #endregion
            }
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // HideFooterTotal exists only on the receivables-specific properties type. With any
            // other properties object the footers keep their current visibility.
            var viewDataProperties = ReceivablesDataViewModel != null ? ReceivablesDataViewModel.ReportDataViewProperties as VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales.ReceivablesReconciliationSummaryDataViewProperties : null;

            if (viewDataProperties != null)
            {
                groupGrandTotal.GroupFooterVisiblity = viewDataProperties.HideFooterTotal ? Visibility.Collapsed : Visibility.Visible;
                groupGrandPercent.GroupFooterVisiblity = viewDataProperties.HideFooterTotal ? Visibility.Collapsed : Visibility.Visible;
                UpdateGroupStyles(false);
            }

        }
    }
}

#pragma warning restore 1591
