// Stand-in for the host's general utilities (VALNEVIK.Huxley.Utilities): date helpers, string helpers,
// payroll constants, the ID and amount comparers and the extension methods the module calls on System types and dictionaries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace VALNEVIK.Huxley.Utilities
{
    /// <summary>Named constants of the payroll reports.</summary>
    public static class PayrollUtility
    {
        /// <summary>Payment summary verification rows with this employee id or above are total rows.</summary>
        public const int PaySummaryVerificationTotalId = int.MaxValue;
    }

    /// <summary>Dictionary helpers.</summary>
    public static class CollectionExtensions
    {
        /// <summary>The value under the key; when there is none, the created value, added to the dictionary when addIfMissing.</summary>
        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> createValue, bool addIfMissing)
        {
            TValue value;
            if (dictionary.TryGetValue(key, out value))
            {
                return value;
            }

            value = createValue();
            if (addIfMissing)
            {
                dictionary.Add(key, value);
            }

            return value;
        }
    }

    /// <summary>
    /// Date arithmetic for report filters. Financial and payroll years are named after the calendar
    /// year in which they end.
    /// </summary>
    public static class DateUtility
    {
        /// <summary>The current date and time as the client sees it.</summary>
        public static Func<DateTime> NowForClient = () => DateTime.Now;

        /// <summary>The current date (no time part) as the client sees it.</summary>
        public static Func<DateTime> TodayForClient = () => DateTime.Today;

        public static DateTime GetFirstDayOfThisMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime GetLastDayOfThisMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        /// <summary>Moves a "to" date to the last moment of its day, so the whole day is included.</summary>
        public static DateTime SetTimeForDateToFilter(this DateTime date)
        {
            return GetEndOfDay(date);
        }

        public static DateTime? SetTimeForDateToFilter(this DateTime? date)
        {
            return date.HasValue ? SetTimeForDateToFilter(date.Value) : (DateTime?)null;
        }

        public static DateTime GetEndOfDay(DateTime date)
        {
            return date.Date.AddDays(1).AddTicks(-1);
        }

        /// <summary>The last day of the month of the given date; with endOfDay its time is the last moment of that day.</summary>
        public static DateTime GetMonthEnd(DateTime date, bool endOfDay)
        {
            var monthEnd = GetLastDayOfThisMonth(date.Date);
            return endOfDay ? GetEndOfDay(monthEnd) : monthEnd;
        }

        public static DateTime GetMonthEndDay(int year, int month)
        {
            return new DateTime(year, month, DateTime.DaysInMonth(year, month));
        }

        public static bool IsFirstDayInMonth(this DateTime date)
        {
            return date.Day == 1;
        }

        public static bool IsLastDayInMonth(this DateTime date)
        {
            return date.Day == DateTime.DaysInMonth(date.Year, date.Month);
        }

        /// <summary>Whether the date lies in the financial year that ends with month lastFiscalMonth of year.</summary>
        public static bool IsInFinancialYear(DateTime date, int year, int lastFiscalMonth)
        {
            var end = GetMonthEndDay(year, lastFiscalMonth);
            var start = end.AddDays(1).AddYears(-1).GetFirstDayOfThisMonth();
            return date.Date >= start && date.Date <= end;
        }

        /// <summary>
        /// The financial year containing the date and the period (1 to 12) of the date within it.
        /// Without a date the current financial year and period 1 are given.
        /// </summary>
        public static void GetFinancialYearAndPeriod(DateTime? date, bool includePeriod13, int lastFiscalMonth,
            int currentFinancialYear, out int year, out int period)
        {
            if (!date.HasValue)
            {
                year = currentFinancialYear;
                period = 1;
                return;
            }

            var firstFiscalMonth = lastFiscalMonth % 12 + 1;
            period = (date.Value.Month - firstFiscalMonth + 12) % 12 + 1;
            year = date.Value.Month > lastFiscalMonth ? date.Value.Year + 1 : date.Value.Year;
        }

        public static void GetYearAndPeriod(DateTime date, bool includePeriod13, int lastFiscalMonth,
            int currentFinancialYear, out int year, out int period)
        {
            GetFinancialYearAndPeriod(date, includePeriod13, lastFiscalMonth, currentFinancialYear, out year, out period);
        }

        /// <summary>The payroll year runs from 1 July to 30 June and is named after its end year.</summary>
        public static int GetPayrollYear(this DateTime date)
        {
            return date.Month >= 7 ? date.Year + 1 : date.Year;
        }

        public static DateTime PayrollYearStartDate(int payrollYear)
        {
            return new DateTime(payrollYear - 1, 7, 1);
        }

        public static DateTime PayrollYearEndDate(int payrollYear)
        {
            return new DateTime(payrollYear, 6, 30);
        }
    }

    public static class StringUtility
    {
        /// <summary>True when the text is not empty and consists of digits only.</summary>
        public static bool IsDigit(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }

        /// <summary>Formats every item with itemFormat and joins the results with separator.</summary>
        public static string ConvertToString<T>(IEnumerable<T> items, string separator, string itemFormat)
        {
            if (items == null)
            {
                return string.Empty;
            }

            return string.Join(separator, items.Select(i => string.Format(CultureInfo.CurrentCulture, itemFormat, i)));
        }
    }

    /// <summary>
    /// Compares IDs against a bound: all-digit IDs compare by number, others by text ignoring case.
    /// CompareTo(other) is zero or more when other is at or above the bound. Serializable: the
    /// filter groups that hold it are saved with custom reports.
    /// </summary>
    [Serializable]
    public class IDComparer
    {
        private readonly string _id;

        public IDComparer(string id)
        {
            _id = id;
        }

        /// <summary>True when no bound was given.</summary>
        public bool IsBlank
        {
            get { return string.IsNullOrWhiteSpace(_id); }
        }

        /// <summary>Compares an ID (text or number) with the bound.</summary>
        public int CompareTo(object other)
        {
            var otherText = Convert.ToString(other, CultureInfo.InvariantCulture);
            long otherNumber;
            long idNumber;
            if (long.TryParse(otherText, NumberStyles.None, CultureInfo.InvariantCulture, out otherNumber)
                && long.TryParse(_id, NumberStyles.None, CultureInfo.InvariantCulture, out idNumber))
            {
                return otherNumber.CompareTo(idNumber);
            }

            return string.Compare(otherText, _id, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>Checks amounts against optional lower and upper bounds.</summary>
    public class AmountComparer
    {
        private static readonly AmountComparer instance = new AmountComparer();

        public static AmountComparer Instance
        {
            get { return instance; }
        }

        /// <summary>True when the amount is at or above from and at or below to; a missing bound does not limit.</summary>
        public bool IsInRange(decimal? amount, decimal? from, decimal? to)
        {
            if (!amount.HasValue)
            {
                return !from.HasValue && !to.HasValue;
            }

            return (!from.HasValue || amount.Value >= from.Value) && (!to.HasValue || amount.Value <= to.Value);
        }
    }

    /// <summary>Extension methods on System types.</summary>
    public static class Extensions
    {
        /// <summary>Formats an amount as currency, optionally rounded to whole dollars and without the symbol.</summary>
        public static string FormatCurrency(this decimal value, bool roundToWholeDollar = false, bool hideCurrencySymbol = false)
        {
            var format = (hideCurrencySymbol ? "N" : "C") + (roundToWholeDollar ? "0" : "2");
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

        public static decimal To2Dp(this decimal value)
        {
            return Math.Round(value, 2);
        }

        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }

        public static bool IsBlank(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        /// <summary>The default value when the text is null or blank, else the text.</summary>
        public static string DefaultWhenBlank(this string text, string defaultValue = null)
        {
            return string.IsNullOrWhiteSpace(text) ? defaultValue : text;
        }

        /// <summary>The default value when the text is null or blank, else the text converted to T.</summary>
        public static T DefaultWhenBlank<T>(this string text, T defaultValue = default(T))
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return defaultValue;
            }

            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(text, targetType, CultureInfo.CurrentCulture);
        }

        /// <summary>A predicate that holds when both predicates hold.</summary>
        public static Func<T, bool> And<T>(this Func<T, bool> left, Func<T, bool> right)
        {
            return item => left(item) && right(item);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>A list of the items; an empty list when the source is null.</summary>
        public static List<T> ToListWithCheck<T>(this IEnumerable<T> source)
        {
            return source == null ? new List<T>() : source.ToList();
        }

        public static Exception GetInnermostException(this Exception exception)
        {
            while (exception.InnerException != null)
            {
                exception = exception.InnerException;
            }

            return exception;
        }

        /// <summary>A pack URI for a resource inside the assembly that declares the type.</summary>
        public static Uri GetUri(this Type type, string relativePath)
        {
            var assemblyName = type.Assembly.GetName().Name;
            return new Uri(string.Format("pack://application:,,,/{0};component/{1}", assemblyName, relativePath.TrimStart('/')), UriKind.Absolute);
        }

        /// <summary>The properties of the type that carry attribute T, each with its attribute.</summary>
        public static Dictionary<PropertyInfo, T> GetPropertiesWithSpecificAttribute<T>(this Type type) where T : Attribute
        {
            var result = new Dictionary<PropertyInfo, T>();
            foreach (var property in type.GetProperties())
            {
                var attribute = property.GetCustomAttribute<T>(true);
                if (attribute != null)
                {
                    result.Add(property, attribute);
                }
            }

            return result;
        }
    }
}
