/*
 * Text box for a short upper-case letter identifier, collapsed when the product profile is
 * Medical. Each text change strips every character outside A to Z, keeps only the first occurrence
 * of each letter and sorts what remains. The result is written back and the caret moved to the
 * end. Writing Text raises the change again, but that pass finds nothing to change, so the
 * recursion stops after one extra call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// NOTE: To ensure that the generated file name is valid (not exceeding 255 character length), we validate no duplicates of characters in the identifier name.
    /// </summary>
    public class IdentifierTextBox : TextBox
    {
        public IdentifierTextBox()
        {
            // Ten characters at most; letters are also made unique, so at most ten distinct
            // letters remain.
            MaxLength = 10;
            Height = 18;
            CharacterCasing = CharacterCasing.Upper;

            // Visibility depends on the product code only when the control is constructed.
            Visibility = DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode ==
                         ProductCode.Medical
                ? System.Windows.Visibility.Collapsed
                : System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Inherited event handler from TextBox class
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // Matches any character outside upper-case A to Z, including lower-case letters,
            // digits, spaces and symbols.
            Regex rgx = new Regex("[^A-Z]");

            string value = Text;
            if (value != null && value.Length > 0)
            {
                var valueChanged = false;
                // filter non-letter characters and convert to upper case
                if (rgx.IsMatch(value))
                {
                    // Upper-casing before stripping keeps lower-case letters that reach Text
                    // without the typing conversion, such as text set in code.
                    value = value.ToUpper();
                    value= rgx.Replace(value, "");
                    valueChanged = true;
                }

                if (value.Length > 1)
                {
                    // eliminate duplicates
                    for (var i = 0; i < value.Length-1; i++)
                    {
                        var currentChar = value[i];

                        // Keeps the first occurrence and removes every later copy of the letter.
                        // Because the string shrinks, the loop bound is checked again each pass:
                        // "ABCAB" becomes "ABCB" at i = 0 and then "ABC" at i = 1.
                        if (value.IndexOf(currentChar, i + 1) >= 0)
                        {
                            var trimPos = i + 1;
                            var currentCharString = currentChar.ToString();

                            var start = value.Substring(0, trimPos);
                            var end = value.Substring(trimPos).Replace(currentCharString, "");
                            value = start+ end;

                            valueChanged = true;
                        }
                    }

                    // sort characters
                    var chars = new List<char>();
                    foreach (var c in value)
                        chars.Add(c);

                    // Sorting makes the order fixed, so "BAB" ends up as "AB" after duplicates are
                    // removed.
                    chars.Sort();

                    var sb = new StringBuilder();
                    foreach (var c in chars)
                        sb.Append(c);

                    var sortedString = sb.ToString();

                    //check if sorted string is different from the original
                    if (sortedString != value)
                    {
                        value = sortedString;
                        valueChanged = true;
                    }

                }

                // Assigning only on a change is what stops the TextChanged recursion; putting the
                // caret at the end keeps typing appending.
                if (valueChanged)
                {
                    Text = value;
                    SelectionStart = value.Length;
                }
            }

            base.OnTextChanged(e);
        }
    }
}
