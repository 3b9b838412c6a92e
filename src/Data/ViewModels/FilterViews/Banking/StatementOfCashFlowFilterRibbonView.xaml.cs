/*
 * Exposes the period-13 option chosen in a cash-flow report's filter ribbon and raises
 * Period13OptionChanged when the combo's selection changes. The selection handler is attached in
 * the constructor, and the Loaded handler later sets the combo from the 13OPTION report parameter.
 * A flag blocks the event while that value is restored, so restoring the saved option does not
 * look like a user change.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using System;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    public partial class StatementOfCashFlowFilterRibbonView : ReportPrimaryFiltersView
    {
        public event EventHandler Period13OptionChanged;
        /// <summary>
        /// True only while OnFiltersViewLoaded sets the combo itself; the selection handler returns
        /// early while it is set.
        /// </summary>
        private bool _notTriggerEvent;

        private StatementOfCashFlowDataViewModel StatementOfCashFlowDataViewModel
        {
            get
            {
                return DataViewModel as StatementOfCashFlowDataViewModel;
            }
        }

        public Period13Options Period13Option
        {
            get
            {
                return cmbFilterByTransaction.SelectedPeriod13Option;
            }
        }

        public StatementOfCashFlowFilterRibbonView()
            : this(null)
        {
        }

        public StatementOfCashFlowFilterRibbonView(StatementOfCashFlowDataViewModel dataViewModel)
            : base(dataViewModel)
        {
            InitializeComponent();
            InitialiseFilterItems();
            Loaded += OnFiltersViewLoaded;
        }

        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            _notTriggerEvent = true;

            // With no cash-flow view model the combo keeps whatever selection it already had.
            if (StatementOfCashFlowDataViewModel != null)
            {
                cmbFilterByTransaction.SelectedPeriod13Option = StatementOfCashFlowDataViewModel.GetReportParameter<Period13Options>("13OPTION");
            }

            _notTriggerEvent = false;
        }

        private void InitialiseFilterItems()
        {
            cmbFilterByTransaction.SelectionChanged += (sender, target) =>
            {
                if (_notTriggerEvent)
                {
                    return;
                }
                Period13OptionChanged?.Invoke(this, new EventArgs());

            };
        }
    }
}
