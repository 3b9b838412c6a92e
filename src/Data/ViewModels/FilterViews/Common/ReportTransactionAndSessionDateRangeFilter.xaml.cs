/*
 * Code-behind for a report filter control, built on ReportPrimaryDateFilter, that holds two date
 * ranges: transaction and session. All four pickers feed one bubbling routed event carrying every
 * current selection, so a parent handles a single notification whatever changed. Default ranges
 * are kept in fields: HasFilters compares the pickers with them and ResetFilters restores them.
 * InitialiseDateRanges fills the pickers, preferring a transaction range from DateFiltersStore.
 * Validate writes a valid transaction range back to that store, so a confirmed range is offered on
 * the next initialisation. Range checks in Validate apply to the transaction pickers only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Services.TransactionServices;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Resources.Helpers;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Interaction logic for ReportTransactionAndSessionDateRangeFilter.xaml
    /// </summary>
    public partial class ReportTransactionAndSessionDateRangeFilter : ReportPrimaryDateFilter, IReportFilterViewLayoutDetails
    {
        #region Fields

        /// <summary>
        /// The event bubbles, so any ancestor element can listen through the
        /// TransactionAndSessionDateRangeChanged accessor below.
        /// </summary>
        public static readonly RoutedEvent TransactionAndSessionDateRangeChangedRoutedEvent =
            EventManager.RegisterRoutedEvent("TransactionAndSessionDateRangeChanged",
                RoutingStrategy.Bubble,
                typeof(TransactionAndSessionDateRangeChangedRoutedEventHandler),
                typeof(ReportTransactionAndSessionDateRangeFilter));

        /// <summary>
        /// Reset targets for the four pickers. They are null until the SetDefault methods run, and
        /// IsDirty compares against them.
        /// </summary>
        private DateTime? _defaultTransactionDateFrom = null;
        private DateTime? _defaultTransactionDateTo = null;
        private DateTime? _defaultSessionDateFrom = null;
        private DateTime? _defaultSessionDateTo = null;

        #endregion

        #region Public Properties

        public DateTime? TransactionDateFrom { get { return dtpTransactionFromDate.SelectedDate; } }

        /// <summary>
        /// The To values pass through SetTimeForDateToFilter, the same adjustment applied to the
        /// stored To defaults, so IsDirty compares like with like.
        /// </summary>
        public DateTime? TransactionDateTo { get { return dtpTransactionToDate.SelectedDate.SetTimeForDateToFilter(); } }

        public DateTime? SessionDateFrom { get { return dtpSessionFromDate.SelectedDate; } }

        public DateTime? SessionDateTo { get { return dtpSessionToDate.SelectedDate.SetTimeForDateToFilter(); } }

        #endregion


        #region Constructors

        /// <summary>
        /// This form passes a null report view model to the base.
        /// </summary>
        public ReportTransactionAndSessionDateRangeFilter() : this(null)
        {
        }

        public ReportTransactionAndSessionDateRangeFilter(IReportDataViewModel reportDataViewModel)
            : base(reportDataViewModel)
        {
            InitializeComponent();
            DateFilterBlinkyMessage = bmTransactionDateFilter;

            //Transaction date range events
            dtpTransactionFromDate.DateChanged += (OnTransactionDateChanged);
            // All four pickers share the two handlers, and both handlers raise the same combined
            // event.
            dtpTransactionToDate.DateChanged += (OnTransactionDateChanged);

            //Session date range events
            dtpSessionFromDate.DateChanged += OnSessionDateChanged;
            dtpSessionToDate.DateChanged += OnSessionDateChanged;

            //Set default date ranges
            SetDefaultTransactionDates(DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()),
                DateUtility.TodayForClient());

            // Only the remembered defaults are set here, from the first of this month to today;
            // the pickers are not touched.
            SetDefaultSessionDates(DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()),
                DateUtility.TodayForClient());
        }

        #endregion

        #region Validation

        /// <summary>
        /// Both checks read the current picker value, and both also run the To-before-From test in
        /// the override below.
        /// </summary>
        private bool ValidateTransactionFromDate()
        {
            return IsDateChangeAllowed(dtpTransactionFromDate.SelectedDate, true);
        }

        private bool ValidateTransactionToDate()
        {
            return IsDateChangeAllowed(dtpTransactionToDate.SelectedDate);
        }

        #endregion

        #region Default dates
        /// <summary>
        /// Stores the given range as the session reset target when both ends pass the range check.
        /// Otherwise it falls back to the month containing CurrentFinancialYearStartDate. IsValid
        /// ends true whatever the outcome.
        /// </summary>
        private void SetDefaultSessionDates(DateTime from, DateTime to)
        {
            //Make sure the new default date range i valid
            if (IsDateChangeAllowed(from, true, false) &&
                IsDateChangeAllowed(to, false, false))
            {
                _defaultSessionDateFrom = from.Date;
                _defaultSessionDateTo = to.SetTimeForDateToFilter();
            }
            else
            {
                //if the config default date is not valid, we need to re-set it back to the default date
                _defaultSessionDateFrom = DateUtility.GetFirstDayOfThisMonth(
                    RFDataViewModelFactory.CurrentFinancialYearStartDate);
                _defaultSessionDateTo = DateUtility.GetLastDayOfThisMonth(
                    RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter();
            }

            IsValid = true;
        }

        /// <summary>
        /// Same rule as SetDefaultSessionDates, applied to the transaction reset target.
        /// </summary>
        private void SetDefaultTransactionDates(DateTime from, DateTime to)
        {
            //Make sure the new default date range i valid
            if (IsDateChangeAllowed(from, true, false) &&
                IsDateChangeAllowed(to, false, false))
            {
                _defaultTransactionDateFrom = from.Date;
                _defaultTransactionDateTo = to.SetTimeForDateToFilter();
            }
            else
            {
                //if the config default date is not valid, we need to re-set it back to the default date
                _defaultTransactionDateFrom = DateUtility.GetFirstDayOfThisMonth(
                    RFDataViewModelFactory.CurrentFinancialYearStartDate);
                _defaultTransactionDateTo = DateUtility.GetLastDayOfThisMonth(
                    RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter();
            }

            IsValid = true;
        }
        #endregion

        #region Public Methods
        public void InitialiseDateRanges(DateTime? sfrom, DateTime? sto, DateTime? tfrom, DateTime? tto)
        {
            InitialiseDateRanges(sfrom, sto, tfrom, tto, false);
        }

        /// <summary>
        /// Fills all four pickers, then records the given ranges as reset targets.
        /// </summary>
        public void InitialiseDateRanges(DateTime? sfrom, DateTime? sto, DateTime? tfrom, DateTime? tto,
            bool isReportSampling)
        {
            //Get saved dates
            var savedDate = DateFiltersStore.GetStoredEntry();

            // A stored transaction range replaces tfrom and tto completely, so it also becomes the
            // transaction reset target further down.
            if (savedDate != null)
            {
                tfrom = savedDate.FromDate;
                tto = savedDate.ToDate;
            }

            //Sampling reports fall back to the default range when the given dates are not allowed
            if (isReportSampling)
            {
                //Check if the dates are within the range
                if (IsDateChangeAllowed(sfrom, true, false) &&
                    IsDateChangeAllowed(sto, false, false))
                {
                    dtpSessionFromDate.ChangeDateWithEventSuppressed(sfrom);
                    dtpSessionToDate.ChangeDateWithEventSuppressed(sto.SetTimeForDateToFilter());
                }
                else
                {
                    // The fallback is the whole month containing the financial year start, the
                    // same range SetDefaultSessionDates falls back to.
                    dtpSessionFromDate.ChangeDateWithEventSuppressed(DateUtility.GetFirstDayOfThisMonth(RFDataViewModelFactory.CurrentFinancialYearStartDate));
                    dtpSessionToDate.ChangeDateWithEventSuppressed(DateUtility.GetLastDayOfThisMonth(RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter());
                }

                //Check if the dates are within the range
                if (IsDateChangeAllowed(tfrom, true, false) &&
                    IsDateChangeAllowed(tto, false, false))
                {
                    dtpTransactionFromDate.ChangeDateWithEventSuppressed(tfrom);
                    dtpTransactionToDate.ChangeDateWithEventSuppressed(tto.SetTimeForDateToFilter());
                }
                else
                {
                    dtpTransactionFromDate.ChangeDateWithEventSuppressed(DateUtility.GetFirstDayOfThisMonth(RFDataViewModelFactory.CurrentFinancialYearStartDate));
                    dtpTransactionToDate.ChangeDateWithEventSuppressed(DateUtility.GetLastDayOfThisMonth(RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter());
                }
            }
            else
            {
                // Without sampling, the given dates go into the pickers with no range check.
                dtpSessionFromDate.ChangeDateWithEventSuppressed(sfrom);
                dtpSessionToDate.ChangeDateWithEventSuppressed(sto.SetTimeForDateToFilter());

                dtpTransactionFromDate.ChangeDateWithEventSuppressed(tfrom);
                dtpTransactionToDate.ChangeDateWithEventSuppressed(tto.SetTimeForDateToFilter());
            }

            // Defaults change only when both ends are given. SetDefaultSessionDates checks the
            // range again, so an out-of-range pair applied unchecked leaves the pickers showing
            // the given dates while the reset target is the fallback month. HasFilters can then
            // report true.
            if (sfrom.HasValue && sto.HasValue)
            {
                SetDefaultSessionDates(sfrom.Value, sto.Value);
            }

            if (tfrom.HasValue && tto.HasValue)
            {
                SetDefaultTransactionDates(tfrom.Value, tto.Value);
            }

            IsValid = true;
        }
        #endregion

        #region Is Date Change Allowed
        /// <summary>
        /// Clears any shown message first, so each check starts clean. It then rejects whenever the
        /// transaction To picker is before the From picker, whatever date is being checked;
        /// otherwise the base rules decide. Example: From 10 Mar and To 5 Mar returns false and
        /// sets IsValid to false.
        /// </summary>
        protected override bool IsDateChangeAllowed(DateTime? newDate, bool isFromDate)
        {
            //Hide the message
            ResetMessage();

            //Transaction to date should not be before the transaction from date
            if (dtpTransactionToDate.SelectedDate.HasValue)
            {
                if (dtpTransactionFromDate.SelectedDate.HasValue)
                {
                    if (dtpTransactionToDate.SelectedDate.Value < dtpTransactionFromDate.SelectedDate.Value)
                    {
                        ShowErrorMessage(RFStrings.ErrMsg_SelectADateIsAfterStartDate);
                        IsValid = false;
                        return false;
                    }
                }
            }
            return base.IsDateChangeAllowed(newDate, isFromDate);
        }
        #endregion

        #region Routed Events

        //Transaction and session dates range changed
        public event TransactionAndSessionDateRangeChangedRoutedEventHandler TransactionAndSessionDateRangeChanged
        {
            add { AddHandler(TransactionAndSessionDateRangeChangedRoutedEvent, value); }
            remove { RemoveHandler(TransactionAndSessionDateRangeChangedRoutedEvent, value); }
        }

        /// <summary>
        /// Neither handler looks at which picker changed; the sender is passed on as the event
        /// source.
        /// </summary>
        private void OnTransactionDateChanged(object sender, DateChangedRoutedEventArgs e)
        {
            RaiseTransactionAndSessionDateRangeChangedRoutedEvent(sender, e);
        }

        private void OnSessionDateChanged(object sender, DateChangedRoutedEventArgs e)
        {
            RaiseTransactionAndSessionDateRangeChangedRoutedEvent(sender, e);
        }

        /// <summary>
        /// Builds the args from the live picker values, not from e, so handlers always get all four
        /// current dates. The To values here are raw picker values, without the
        /// SetTimeForDateToFilter adjustment the public properties apply.
        /// </summary>
        protected void RaiseTransactionAndSessionDateRangeChangedRoutedEvent(object sender, DateChangedRoutedEventArgs e)
        {
            var routedEvenetArgs = new TransactionAndSessionDateRangeChangedRoutedEventArgs(
                TransactionAndSessionDateRangeChangedRoutedEvent,
                sender,
                dtpSessionFromDate.SelectedDate,
                dtpSessionToDate.SelectedDate,
                dtpTransactionFromDate.SelectedDate,
                dtpTransactionToDate.SelectedDate
                );

            RaiseEvent(routedEvenetArgs);
        }
        #endregion

        #region Filter methods

        /// <summary>
        /// True as soon as any picker differs from its default. Nullable != treats two nulls as
        /// equal and a value against null as different.
        /// </summary>
        private bool IsDirty
        {
            get
            {
                if (TransactionDateFrom != _defaultTransactionDateFrom)
                    return true;

                if (TransactionDateTo != _defaultTransactionDateTo) 
                    return true;

                if (SessionDateFrom != _defaultSessionDateFrom) 
                    return true;
                
                return SessionDateTo != _defaultSessionDateTo;
            }
        }

        public override bool HasFilters
        {
            get { return IsDirty; }
        }

        /// <summary>
        /// Any shown message is cleared first. Returns false without touching the pickers when
        /// nothing differs; otherwise it restores only the pickers that differ and returns true.
        /// </summary>
        public override bool ResetFilters()
        {
            ResetMessage();

            if (!IsDirty) return false;

            if (!dtpTransactionFromDate.SelectedDate.Equals(_defaultTransactionDateFrom))
                dtpTransactionFromDate.ChangeDateWithEventSuppressed(_defaultTransactionDateFrom);
            if (!dtpTransactionToDate.SelectedDate.Equals(_defaultTransactionDateTo))
                dtpTransactionToDate.ChangeDateWithEventSuppressed(_defaultTransactionDateTo);

            if (!dtpSessionFromDate.SelectedDate.Equals(_defaultSessionDateFrom))
                dtpSessionFromDate.ChangeDateWithEventSuppressed(_defaultSessionDateFrom);
            if (!dtpSessionToDate.SelectedDate.Equals(_defaultSessionDateTo))
                dtpSessionToDate.ChangeDateWithEventSuppressed(_defaultSessionDateTo);

            return true;
        }

        #endregion

        #region Validation Override
        /// <summary>
        /// Commits typed text on all four pickers and range-checks the transaction pickers. On
        /// failure it shows the message popup; on success it stores a complete transaction range
        /// for later InitialiseDateRanges calls.
        /// </summary>
        public override bool Validate()
        {
            //Make sure we are getting validated text
            dtpSessionFromDate.ValidateText();
            dtpSessionToDate.ValidateText();

            dtpTransactionFromDate.ValidateText();
            dtpTransactionToDate.ValidateText();


            var tfromValid = ValidateTransactionFromDate();
            // Taken straight after the From check, so it reflects that check alone.
            var tfromRescition = LastDateRestrictionHitted;

            //!!! Very important - No short circuiting. Two statements should run
            var ttoValid = ValidateTransactionToDate();
            // The To check starts with ResetMessage, which clears the From check's message.
            // Rerunning the From check when it hit a restriction shows that message again.
            if (tfromRescition != DateRestrictionType.None)
            {
                ValidateTransactionFromDate();
            }

            var valid = tfromValid && ttoValid;

            if (!valid && bmTransactionDateFilter != null)
            {
                bmTransactionDateFilter.ShowPopup(true);
            }

            if (valid)
            {
                // A range with a missing end is not stored, so the store keeps its previous entry.
                if (TransactionDateFrom.HasValue && TransactionDateTo.HasValue)
                {
                    DateFiltersStore.Store(new DateFilterEntry
                    {
                        FromDate = TransactionDateFrom.Value,
                        ToDate = TransactionDateTo.Value
                    });
                }
            }

            return valid;
        }
        #endregion

        /// <summary>
        /// Layout detail for IReportFilterViewLayoutDetails: the number of rows in the main grid.
        /// </summary>
        public int NumberFilterRows { get {  return grdMain.RowDefinitions.Count; } }
    }

    /// <summary>
    /// Carries a snapshot of all four dates at the moment the event is raised. The values can be
    /// set only through the constructor.
    /// </summary>
    public class TransactionAndSessionDateRangeChangedRoutedEventArgs : RoutedEventArgs
    {

        public TransactionAndSessionDateRangeChangedRoutedEventArgs() { }

        public TransactionAndSessionDateRangeChangedRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public TransactionAndSessionDateRangeChangedRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public TransactionAndSessionDateRangeChangedRoutedEventArgs(RoutedEvent routedEvent, object source, DateTime? sfrom, DateTime? sto, DateTime? tfrom, DateTime? tto)
            : base(routedEvent, source)
        {
            SessionDateFrom = sfrom;
            SessionDateTo = sto;
            TransactionDateFrom = tfrom;
            TransactionDateTo = tto;
        }

        /// <summary>
        /// Passes a null routed event and source, so RoutedEvent must be set before this instance
        /// can be raised.
        /// </summary>
        public TransactionAndSessionDateRangeChangedRoutedEventArgs(DateTime? sfrom, DateTime? sto, DateTime? tfrom, DateTime? tto)
            : this(null, null, sfrom, sto, tfrom, tto)
        {
        }

        public DateTime? TransactionDateFrom { get; private set; }

        public DateTime? TransactionDateTo { get; private set; }

        public DateTime? SessionDateFrom { get; private set; }

        public DateTime? SessionDateTo { get; private set; }
    }   
}
