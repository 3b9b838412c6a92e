/*
 * Static helpers for report views: one widens a WPF Thickness by separate amounts per side, and
 * the other builds the currency sub-header text from a flag and a currency format.
 */
using System.Windows;

using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Utils
{
    public class MultiCurrencyViewHelper
    {
        /// <summary>
        /// Each delta is added to its own side, so a negative delta shrinks that side; for example,
        /// origin (5,5,5,5) with topDelta 3 gives (5,8,5,5).
        /// </summary>
        public static System.Windows.Thickness IncreaseBounding(System.Windows.Thickness origin, double leftDelta = 0, double topDelta = 0, 
                                                                        double rightDelta = 0, double bottomDelta = 0)
        {
            return new Thickness(origin.Left + leftDelta, origin.Top + topDelta, origin.Right + rightDelta, origin.Bottom + bottomDelta);

        }

        /// <summary>
        /// localCurrencyFormat is read only when showOriginatingCurrency is false, so the method
        /// never touches it when the flag is true.
        /// </summary>
        public static string CalcSubHeaderTextForCurrency(bool showOriginatingCurrency, ICurrencyFormat localCurrencyFormat)
        {
            var result = "Transactions shown in originating currency";
            if (!showOriginatingCurrency)
            {
                var localCurrencyCode = localCurrencyFormat.CurrencyCode;
                var localCurrencyName = localCurrencyFormat.CurrencyName;

                result = $"Transactions shown in {localCurrencyName} ({localCurrencyCode})";
            }

            return result;
        }
    }
}
