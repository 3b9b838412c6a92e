// Stand-in for the host's report calculation helpers (VALNEVIK.Huxley.RF.API.Core.General.CalculationUtility).
using System.Globalization;

namespace VALNEVIK.Huxley.RF.API.Core.General
{
    /// <summary>
    /// Percentages for report columns, returned as display text such as "12.50%". A zero base gives
    /// an empty text.
    /// </summary>
    public static class CalculationUtility
    {
        /// <summary>amount as a percentage of total.</summary>
        public static string CalcPercentage(this decimal amount, decimal total)
        {
            return total == 0 ? string.Empty : FormatPercent(amount / total * 100m);
        }

        /// <summary>amount as a percentage of total.</summary>
        public static string CalcNormalPercentage(decimal amount, decimal total)
        {
            return CalcPercentage(amount, total);
        }

        /// <summary>A net difference as a percentage of its base.</summary>
        public static string CalcNetPercentage(decimal difference, decimal baseAmount)
        {
            return CalcPercentage(difference, baseAmount);
        }

        /// <summary>The change from other to amount as a percentage of other.</summary>
        public static string CalcPercentageDifference(decimal amount, decimal other)
        {
            return other == 0 ? string.Empty : FormatPercent((amount - other) / System.Math.Abs(other) * 100m);
        }

        /// <summary>
        /// The difference, in percentage points, between amount as a percentage of total and
        /// otherAmount as a percentage of otherTotal.
        /// </summary>
        public static string CalcPercentageByGroup(decimal amount, decimal total, decimal otherAmount, decimal otherTotal)
        {
            if (total == 0 || otherTotal == 0)
            {
                return string.Empty;
            }

            return FormatPercent(amount / total * 100m - otherAmount / otherTotal * 100m);
        }

        private static string FormatPercent(decimal percent)
        {
            return percent.ToString("N2", CultureInfo.CurrentCulture) + "%";
        }
    }
}
