using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// A date range entered in a report's date filter.
    /// </summary>
    public class DateFilterEntry
    {
        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }
    }

    /// <summary>
    /// Remembers the last date range that passed a report date filter's validation, so that the
    /// next report opened offers the same dates. Kept for the whole application session until
    /// cleared.
    /// </summary>
    public static class DateFiltersStore
    {
        private static DateFilterEntry _storedEntry;

        public static void Store(DateFilterEntry entry)
        {
            _storedEntry = entry == null ? null : new DateFilterEntry { FromDate = entry.FromDate, ToDate = entry.ToDate };
        }

        /// <summary>
        /// Stores the date of an "as of" filter as the end of the range. The stored start is kept
        /// when it is not after that date; otherwise the range starts on the first of its month.
        /// </summary>
        public static void StoreToDate(DateTime toDate)
        {
            var fromDate = _storedEntry != null && _storedEntry.FromDate <= toDate
                ? _storedEntry.FromDate
                : new DateTime(toDate.Year, toDate.Month, 1);
            _storedEntry = new DateFilterEntry { FromDate = fromDate, ToDate = toDate };
        }

        /// <summary>
        /// A copy of the stored range, or null when nothing is stored.
        /// </summary>
        public static DateFilterEntry GetStoredEntry()
        {
            var entry = _storedEntry;
            return entry == null ? null : new DateFilterEntry { FromDate = entry.FromDate, ToDate = entry.ToDate };
        }

        public static void ClearStore()
        {
            _storedEntry = null;
        }
    }
}
