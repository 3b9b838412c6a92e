/*
 * Serves the receivables reconciliation exceptions report with a period option combo. When the
 * view model is of the receivables type, the constructor seeds the combo from the report parameter
 * "13OPTION". The change handler is attached only afterwards, so this seeding does not raise
 * Period13OptionChanged. Later changes raise the event, and SelectedPeriod13Option reads or sets
 * the combo from outside.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    /// <summary>
    /// Interaction logic for ExceptionsReceivablesReconciliationFilterRibbonView.xaml
    /// </summary>
    public partial class ExceptionsReceivablesReconciliationFilterRibbonView : ReportPrimaryFiltersView
    {

        public event EventHandler Period13OptionChanged;

        public ExceptionsReceivablesReconciliationFilterRibbonView()
            : this(null)
        {

        }

        public ExceptionsReceivablesReconciliationFilterRibbonView(ExceptionsReceivablesReconciliationDataViewModel exceptionsReceivablesReconciliationDataViewModel)
            : base(exceptionsReceivablesReconciliationDataViewModel)
        {
            InitializeComponent();

            // The getter uses 'as', so a null or differently typed view model skips seeding
            // instead of throwing.
            if (ExceptionsReceivablesReconciliationDataViewModel != null)
                cmbFilterByTransaction.SelectedPeriod13Option = ExceptionsReceivablesReconciliationDataViewModel.GetReportParameter<VALNEVIK.Huxley.API.Enums.Period13Options>("13OPTION");
            // Attached after seeding, so only later selections raise the event.
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
        }

        /// <summary>
        /// Yields null rather than throwing when the base view model is absent or of another type.
        /// </summary>
        private ExceptionsReceivablesReconciliationDataViewModel ExceptionsReceivablesReconciliationDataViewModel
        {
            get
            {
                return this.DataViewModel as ExceptionsReceivablesReconciliationDataViewModel;   
            }
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Raised with empty arguments, and only when at least one handler is attached.
            if (Period13OptionChanged != null)
            {
                Period13OptionChanged(this, new EventArgs());
            }
        }

        public Period13Options SelectedPeriod13Option
        {
            get
            {
                return cmbFilterByTransaction.SelectedPeriod13Option;
            }
            // Setting the value goes through the combo, so a changed selection also raises
            // Period13OptionChanged.
            set
            {
                cmbFilterByTransaction.SelectedPeriod13Option = value;
            }
        }
    }
}
