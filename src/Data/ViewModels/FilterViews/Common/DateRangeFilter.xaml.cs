/*
 * Wraps a from-date picker and a to-date picker as a report filter. Every date change, lost focus
 * and Validate call goes through IsDateChangeAllowed. It first rejects a to-date earlier than the
 * from-date and then defers to DateValidator, with messages shown in bmDateFilter. A rejected
 * DateChanged event is marked handled.
 */
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public partial class DateRangeFilter : IFilterSetControl
    {
        public DateValidator DateValidator = new DateValidator();

        public enum MappingKeys
        {
            DateFrom,
            DateTo
        }

        public DateRangeFilter()
        {
            InitializeComponent();

            DateValidator.MessageAlerter.BlinkMessage = bmDateFilter;
            dtpFromDate.DateChanged += OnDateChangedFromDate;
            dtpToDate.DateChanged += OnDateChangedToDate;
            dtpFromDate.ValidateOnLostFocus += ValidateFromDate;
            dtpToDate.ValidateOnLostFocus += ValidateToDate;
        }

        private void OnDateChangedFromDate(object sender, DateChangedRoutedEventArgs e)
        {
            // Passes true here and false in the to-date handler, so DateValidator receives which
            // picker is being checked.
            if (!IsDateChangeAllowed(e.Date, true))
            {
                e.Handled = true;
                return;
            }
        }

        private void OnDateChangedToDate(object sender, DateChangedRoutedEventArgs e)
        {
            if (!IsDateChangeAllowed(e.Date, false))
            {
                e.Handled = true;
                return;
            }
        }

        private bool ValidateFromDate()
        {
            return IsDateChangeAllowed(dtpFromDate.SelectedDate, true);
        }

        private bool ValidateToDate()
        {
            return IsDateChangeAllowed(dtpToDate.SelectedDate, false);
        }

        private bool IsDateChangeAllowed(DateTime? newDate, bool isFromDate)
        {
            // Clearing the message first means an earlier error disappears once a later check
            // passes.
            DateValidator.MessageAlerter.ResetMessage();
            // The order check reads both pickers' current SelectedDate rather than newDate, and is
            // skipped while either picker is empty.
            if (dtpToDate.SelectedDate.HasValue && dtpFromDate.SelectedDate.HasValue &&
                dtpToDate.SelectedDate.Value < dtpFromDate.SelectedDate.Value)
            {
                DateValidator.MessageAlerter.ShowErrorMessage(RFStrings.ErrMsg_SelectADateIsAfterStartDate);
                return false;
            }

            return DateValidator.IsDateChangeAllowed(newDate, isFromDate);

        }

        #region IFilterSetControl Members
        [FieldMapper(MappingKeys.DateFrom)]
        public DateTime? DateFrom
        {
            get { return dtpFromDate.SelectedDate; }
            set { dtpFromDate.ChangeDateWithEventSuppressed(value); }
        }

        [FieldMapper(MappingKeys.DateTo)]
        public DateTime? DateTo
        {
            get
            {
                // Only the end date passes through SetTimeForDateToFilter; DateFrom returns the
                // picker value unchanged.
                return dtpToDate.SelectedDate.HasValue
                    ? (DateTime?)dtpToDate.SelectedDate.Value.SetTimeForDateToFilter()
                    : dtpToDate.SelectedDate;
            }
            set { dtpToDate.ChangeDateWithEventSuppressed(value); }
        }

        public bool Validate()
        {
            // && stops after a failed from-date check, so that check's message is the one left
            // showing.
            return ValidateFromDate() && ValidateToDate();
        }

        public bool HasFilters
        {
            get
            {
                // Either end alone is enough to count as a filter.
                return DateFrom.HasValue || DateTo.HasValue;
            }
        }
        #endregion
    }
}
