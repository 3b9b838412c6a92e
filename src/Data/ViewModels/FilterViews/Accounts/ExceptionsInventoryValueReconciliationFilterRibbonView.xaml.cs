/*
 * Holds only a period option combo for the inventory value reconciliation exceptions report. Each
 * selection change is passed on as the Period13OptionChanged event. Listeners read the value from
 * SelectedPeriod13Option, and nothing is written into the view model. OnFiltersReset is empty, so
 * a reset keeps the current option.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    public partial class ExceptionsInventoryValueReconciliationFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Raised with empty arguments on every combo selection change, and only when a handler is
        /// attached.
        /// </summary>
        public event EventHandler Period13OptionChanged;

        public ExceptionsInventoryValueReconciliationFilterRibbonView()
            :this(null)
        {

        }
        
        /// <summary>
        /// Accepts the view model through its interface; null is passed when the designer uses the
        /// parameterless constructor.
        /// </summary>
        public ExceptionsInventoryValueReconciliationFilterRibbonView(IExceptionsInventoryValueReconciliationDataViewModel dataViewModel)
            : base(dataViewModel)
        {
            InitializeComponent();
            InventoryValueReconciliationDataViewModel = dataViewModel;
            InitialiseFilterItems();
        }

        /// <summary>
        /// Stored but not read by any of the members here.
        /// </summary>
        private IExceptionsInventoryValueReconciliationDataViewModel InventoryValueReconciliationDataViewModel { get; set; }

        private void InitialiseFilterItems()
        {

            // The handler is attached whether or not a view model exists, since it only raises the
            // event.
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
        }
        
        
        public override void OnFiltersReset()
        {
        }
        private void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (Period13OptionChanged != null)
            {
                Period13OptionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Reads the current option directly from the combo, so the value seen by
        /// Period13OptionChanged listeners is always the latest selection.
        /// </summary>
        public Period13Options SelectedPeriod13Option
        {
            get
            {
                return cmbFilterByTransaction.SelectedPeriod13Option;
            }
        }

    }
}
