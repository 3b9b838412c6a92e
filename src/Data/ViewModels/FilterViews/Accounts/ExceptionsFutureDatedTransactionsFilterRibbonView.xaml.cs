/*
 * Holds only a period option combo for the future-dated transactions exceptions report. Nothing is
 * written into the view model. Each selection change is passed on as the Period13OptionChanged
 * event, and listeners read the new value from Period13Option. OnFiltersReset leaves the combo as
 * it is.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    public partial class ExceptionsFutureDatedTransactionsFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Raised with empty arguments on every combo selection change, and only when at least one
        /// handler is attached.
        /// </summary>
        public event EventHandler Period13OptionChanged;
        public ExceptionsFutureDatedTransactionsFilterRibbonView()
            : this(null)
        {

        }

        public ExceptionsFutureDatedTransactionsFilterRibbonView(ExceptionsFutureDatedTransactionsDataViewModel futureTransDataViewModel)
            : base(futureTransDataViewModel)
        {
            InitializeComponent();
            // Kept next to the base view model; it is null when the view is built by the
            // parameterless constructor.
            FutureDatedTransactionsDataViewModel = futureTransDataViewModel;
            InitialiseFilterItems();
        }
        private ExceptionsFutureDatedTransactionsDataViewModel FutureDatedTransactionsDataViewModel { get; set; }

        public Period13Options Period13Option { get { return cmbFilterByTransaction.SelectedPeriod13Option; } }

        private void InitialiseFilterItems()
        {
            
            // The handler is attached even without a view model, because it only raises the event
            // and never touches the view model.
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
        }


        /// <summary>
        /// This empty override means a filter reset keeps the current period option.
        /// </summary>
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
    }
}
