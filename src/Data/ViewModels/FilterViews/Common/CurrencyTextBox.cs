/*
 * Provides a WPF text box for entering a money amount in the current culture. Keystrokes are
 * filtered to digits and the culture's currency symbols. The text is rewritten as a culture
 * currency string when assigned through Text or Value, or when keyboard focus leaves.
 * ParseAsDecimal strips the text down to a number, and ParseAsString formats that number with the
 * "c" format; the setters and OnPreviewLostKeyboardFocus all route through that pair. Leaving the
 * box is blocked when the text cannot be parsed or when AmountChanged subscribers leave
 * IsValidated false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class CurrencyTextBox : TextBox
    {
        /// <summary>
        /// Largest number of digits allowed before the decimal point; for example 12345678901234.5
        /// truncates to 12345678901234, which has 14 digits, so ParseAsDecimal rejects it.
        /// </summary>
        private const int MaxIntegerDigit = 13;
        private List<string> _ValidSymbols;
        public event AmountChangedHandler AmountChanged;

        protected void InvokeAmountChanged(AmountChangedEventArgs e)
        {
            AmountChangedHandler handler = AmountChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// With no subscribers the value counts as valid. Otherwise IsValidated starts false, so a
        /// subscriber must set it to true to let focus leave. Every handler sees the same args
        /// object, so the last value written wins.
        /// </summary>
        protected bool ValidateValue()
        {
            if (AmountChanged != null)
                {
                AmountChangedEventArgs args = new AmountChangedEventArgs();
            args.IsValidated = false;
            InvokeAmountChanged(args);
            return args.IsValidated;
            }
            return true;
        }

        /// <summary>
        /// Built once, on first use, from the culture current at that moment; under en-US, for
        /// example, the list is ".", ",", "-", "$", "(" and ")". ParseAsDecimal compares entries
        /// one character at a time, while IsValidChar compares whole input strings.
        /// </summary>
        private List<string> ValidSymbols
        {
            get
            {
                if (_ValidSymbols == null)
                {
                    NumberFormatInfo finfo = NumberFormatInfo.CurrentInfo;
                    _ValidSymbols = new List<string> { finfo.CurrencyDecimalSeparator, finfo.CurrencyGroupSeparator, finfo.NegativeSign };

                    char[] symbols = finfo.CurrencySymbol.ToCharArray();
                    foreach (char c in symbols)
                    {
                        _ValidSymbols.Add(c.ToString());
                    }

                    _ValidSymbols.AddRange(_CurrencyNegativePattern00);
                }

                return _ValidSymbols;
            }
        }

        #region CurrencyNegativePattern00 = "($D.DDD)"

        List<string> _CurrencyNegativePattern00 = new List<string> { "(", ")" };

        #endregion CurrencyNegativePattern00 = "($D.DDD)"

        #region Constructor
        public CurrencyTextBox()
            : base()
        {
            // WPF applies MaxLength only to what the user types, so the formatted text the setters
            // write back may be longer than 15 characters.
            MaxLength = 15;

            HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;

            if (IsInDesignMode)
            {
                Text = "($9,999,999,999,999.99)";
            }
        }
        #endregion

        #region Event Override
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if(CalculatorKeys.Contains(e.Text)) {
                e.Handled = true;
                return;
            }
            // The input is rejected unless the whole string is one valid symbol or every character
            // in it is a digit.
            e.Handled = !IsValidChar(e.Text);
            base.OnPreviewTextInput(e);  // This call allows other preview event handlers to be called
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // A blank box becomes "0" through the hiding Text setter, which formats it, for
            // example as "$0.00" under en-US; SelectAll then lets the next keystroke replace the
            // whole amount.
            if (AutoZeroUponFocus && Text.IsBlank())
            {
                Text = "0";
            }
            SelectAll();
            e.Handled = true;
            base.OnGotFocus(e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            SelectAll();
        }

        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            string strResult = String.Empty;
            // A parsable value is written back through base.Text because it is already formatted
            // and the hiding setter would parse it again. Unparsable text cancels the focus
            // change, so the user stays in the box.
            if (ParseAsString(out strResult))
            {
                base.Text = strResult;
            }
            else
            {
                e.Handled = true;
            }

            if (!ValidateValue())
            {
                e.Handled = true;
            }

            base.OnPreviewLostKeyboardFocus(e);
        }
        #endregion

        #region Help function
        private bool IsValidChar(string str)
        {
            if (ValidSymbols.Contains(str))
            {
                return true;
            }

            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsDigit(str, i))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false only for text that cannot become a number. Blank text returns true, with
        /// zero when AutoZeroUponFocus is on and null when it is off.
        /// </summary>
        private bool ParseAsDecimal(out Decimal? value)
        {
            value = null;
            string strValue = Text;

            if (String.IsNullOrEmpty(strValue))
            {
                int? zero = AutoZeroUponFocus ? 0 : default(int?);
                value = zero == null ? null : (Decimal?)zero;
                return true;
            }

            strValue = strValue.Trim();

            if (strValue.Length == 0)
            {
                int? zero = AutoZeroUponFocus ? 0 : default(int?);
                value = zero == null ? null : (Decimal?)zero;
                return true;
            }

            bool isNegativeValue = false;
            bool containsDecimalSeparator = false;
            string strParsedValue = null;
            // Digits are copied, and any other character must be a valid symbol. Sign markers are
            // dropped and only remembered, later decimal separators are dropped, and the rest is
            // kept for Decimal.TryParse. For example, under en-US "($1,234.5.6)" becomes
            // "$1,234.56", then "-$1,234.56", which parses to -1234.56.
            for (int i = 0; i < strValue.Length; i++)
            {
                char c = strValue[i];
                if (!Char.IsDigit(c))
                {
                    string symbol = c.ToString();

                    if (!ValidSymbols.Contains(symbol))
                    {
                        return false;
                    }

                    if (symbol == NumberFormatInfo.CurrentInfo.NegativeSign || _CurrencyNegativePattern00.Contains(symbol))
                    {
                        isNegativeValue = true;
                        continue;
                    }

                    if (symbol == NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
                    {
                        if (containsDecimalSeparator)
                        {
                            continue;
                        }
                        containsDecimalSeparator = true;
                    }
                }

                strParsedValue += c.ToString();
            }

            if(isNegativeValue) {
                strParsedValue = "-" + strParsedValue;
            }

            Decimal result;
            if (Decimal.TryParse(strParsedValue, NumberStyles.Currency, NumberFormatInfo.CurrentInfo, out result))
            {
                if (Math.Abs(Math.Truncate(result)).ToString().Length > MaxIntegerDigit)
                {
                    return false;
                }

                value = result;
                return true;
            }

            return false;
        }

        private bool ParseAsString(out string text)
        {
            text = String.Empty;
            Decimal? val;

            if (!ParseAsDecimal(out val))
            {
                return false;
            }

            if (val != null)
            {
                // Under en-US, for example, 1234.5 becomes "$1,234.50"; a null value leaves the
                // text empty and still returns true.
                text = ((Decimal)val).ToString("c");
            }
            return true;
        }
        #endregion

        #region Properties
        public Decimal? Value
        {
            get
            {
                Decimal? value;
                if (ParseAsDecimal(out value))
                {
                    return value;
                }

                return null;
            }

            set
            {
                // Setting the value first to make sure valid Character for Double
                if (value != null)
                {
                    // The decimal is first written with the current culture's ToString, so
                    // ParseAsDecimal sees that culture's separator; a value with more than 13
                    // integer digits fails that parse and clears the box.
                    base.Text = ((Decimal)value).ToString();

                    string str = String.Empty;
                    if (ParseAsString(out str))
                    {
                        base.Text = str;
                    }
                    else
                    {
                        base.Text = String.Empty;
                    }
                }
                else
                {
                    base.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Hides TextBox.Text rather than overriding it, so code holding the control as a TextBox,
        /// and bindings to the Text dependency property, set base.Text directly and skip this
        /// formatting.
        /// </summary>
        new public string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;

                string str = String.Empty;
                if (ParseAsString(out str))
                {
                    base.Text = str;
                }
                else
                {
                    base.Text = String.Empty;
                }
            }
        }

        private bool IsInDesignMode
        {
            get
            {
                return DesignerProperties.GetIsInDesignMode(this);
            }
        }

        public bool AutoZeroUponFocus { get; set; }

        private static readonly string[] CalculatorKeys = {"+", "=", "/", " "};

        #endregion

    }

    public class AmountChangedEventArgs : EventArgs
        {
        public Boolean IsValidated { get; set; }

        public AmountChangedEventArgs() : base()
            {
            }
        }
}
