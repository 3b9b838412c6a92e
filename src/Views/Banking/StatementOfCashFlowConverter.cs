/*
 * Turns a CashFlowClassification into the heading or net-total caption of its section in a cash
 * flow statement, chosen by a "header" or "footer" converter parameter. Any other value or
 * parameter gives an empty string. The static Convert lets code-behind get the same text outside a
 * binding.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking
{
    public class StatementOfCashFlowConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the operating, investing and financing classifications have captions, and both
            // maps are rebuilt on every call.
            var headers = new Dictionary<CashFlowClassification, string>
            {
                { CashFlowClassification.Operational, "Cash Flow from Operating Activities" },
                { CashFlowClassification.Investing, "Cash Flow from Investing Activities" },
                { CashFlowClassification.Financing, "Cash Flow from Financing Activities" },
            };

            var footers = new Dictionary<CashFlowClassification, string>
            {
                { CashFlowClassification.Operational, "Net Cash Flow from Operating Activities" },
                { CashFlowClassification.Investing, "Net Cash Flow from Investing Activities" },
                { CashFlowClassification.Financing, "Net Cash Flow from Financing Activities" },
            };
            

            // A parameter that is not a string becomes null after the cast, so it matches neither
            // branch.
            if (value is CashFlowClassification && parameter as string == "header")
            {
                return headers[(CashFlowClassification) value];
            }
            
            if (value is CashFlowClassification && parameter as string == "footer")
            {
                return footers[(CashFlowClassification) value];
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter works one way only, so a two-way binding would throw here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Passes a null target type and culture, which Convert never reads. Example:
        /// Convert(Investing, "footer") returns "Net Cash Flow from Investing Activities".
        /// </summary>
        public static object Convert(object value, object parameter)
        {
            return new StatementOfCashFlowConverter().Convert(value, null, parameter, null);
        }
    }
}
