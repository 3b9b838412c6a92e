/*
 * Keeps a period-13 combo box in step with the report's data view model. When the view loads, it
 * restores the saved "13OPTION" report parameter into the combo. Each selection change then copies
 * the combo's option to the view model's filter property provider.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    using System.Windows;
    using System.Windows.Controls;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

    public partial class ExceptionsPayablesReconciliationFilterRibbonView : ReportPrimaryFiltersView
    {
        private ExceptionsPayablesReconciliationDataViewModel ExceptionsPayablesReconciliationDataViewModel { get; set; }

        public ExceptionsPayablesReconciliationDataViewModel DataViewModel
        {
            // A null base view model stays null through this cast, but a view model of any other
            // type throws InvalidCastException.
            get { return (ExceptionsPayablesReconciliationDataViewModel) base.DataViewModel; }
        }

        public Period13Options SelectedPeriod13Option
        {
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
        }

        /// <summary>
        /// With no view model, the Loaded handler finds DataViewModel null and restores nothing.
        /// </summary>
        public ExceptionsPayablesReconciliationFilterRibbonView()
            : this(null)
        {
        }

        public ExceptionsPayablesReconciliationFilterRibbonView(ExceptionsPayablesReconciliationDataViewModel exceptionsPayablesReconciliationDataViewModel)
            : base(exceptionsPayablesReconciliationDataViewModel)
        {
            // This must run before the handlers below, because it creates cmbFilterByTransaction.
            this.InitializeComponent();
            ExceptionsPayablesReconciliationDataViewModel = exceptionsPayablesReconciliationDataViewModel;
            this.Loaded += OnFiltersViewLoaded;
            // The restored option and every later choice reach the filter provider.
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
        }

        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            if (DataViewModel != null)
            {
                // The selection handler is attached by now, so this restored value also raises it.
                cmbFilterByTransaction.SelectedPeriod13Option = DataViewModel.GetReportParameter<Period13Options>("13OPTION");
            }
        }

        /// <summary>
        /// Reset leaves the combo's current option unchanged.
        /// </summary>
        public override void OnFiltersReset()
        {
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataViewModel.FilterPropertyProvider.SelectedPeriod13Option = SelectedPeriod13Option;
        }
    }
}
