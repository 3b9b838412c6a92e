/*
 * Wraps the single date picker dtpDate as a report filter. Date changes that DateValidator rejects
 * are marked handled. The same check runs when the picker loses focus and when Validate is called,
 * with messages shown in bmDateFilter.
 */
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public partial class DateFilter : IFilterSetControl
    {
        public DateValidator DateValidator = new DateValidator();
        
        public enum MappingKeys
        {
            DateFrom,
            DateTo
        }

        public DateFilter()
        {
            InitializeComponent();

            DateValidator.MessageAlerter.BlinkMessage = bmDateFilter;
            DateValidator.IsValidEmpty = true;
            dtpDate.DateChanged += OnDateChangedDate;
            dtpDate.ValidateOnLostFocus += ValidateDate;
        }

        private void OnDateChangedDate(object sender, DateChangedRoutedEventArgs e)
        {
            // A rejected change is marked handled; false is the same second argument
            // DateRangeFilter passes for its to-date picker.
            if (!DateValidator.IsDateChangeAllowed(e.Date, false))
                e.Handled = true;
        }

        private bool ValidateDate()
        {
            return DateValidator.IsDateChangeAllowed(dtpDate.SelectedDate, false);
        }

        #region IFilterSetControl Members
        public DateTime? SelectedDate
        {
            get
            {
                // A chosen date is passed through SetTimeForDateToFilter before being returned,
                // and an empty picker returns null.
                return dtpDate.SelectedDate.HasValue
                    ? (DateTime?) dtpDate.SelectedDate.Value.SetTimeForDateToFilter()
                    : dtpDate.SelectedDate;
            }
            set { dtpDate.ChangeDateWithEventSuppressed(value); }
        }

        public void ChangeDateWithEventSuppressed(DateTime? date)
        {
            dtpDate.ChangeDateWithEventSuppressed(date);
        }

        public bool Validate()
        {
            return ValidateDate();
        }

        public bool HasFilters
        {
            get
            {
                // Reads the adjusted SelectedDate, so any chosen date counts as a filter.
                return SelectedDate.HasValue;
            }
        }
        #endregion
    }
}
