using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Column info, used for most common scenarios, in case of special columns use DataGridTemplate
    /// </summary>
    public class ColumnInfo
    {
        /// <summary>
        /// Create the column with defaults
        /// </summary>
        public ColumnInfo()
        {
            // An Auto width of zero sizes the column to its content; the number is ignored for
            // Auto.
            Width = new GridLength(0, GridUnitType.Auto);
            // Empty rather than null so callers can test for a format with string.IsNullOrEmpty
            // and skip it.
            StringFormat = string.Empty;
            HeaderText = string.Empty;
            // Left is the default; money columns are expected to set Right or use a converter.
            Alignment = HorizontalAlignment.Left;
        }

        /// <summary>
        /// Header text for the filter column
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// Width of the column
        /// </summary>
        public GridLength Width { get; set; }

        /// <summary>
        /// Property Name in the entity which is to be displayed in the column
        /// </summary>
        public string DataProperty { get; set; }

        /// <summary>
        /// If the DataProperty has a string format, which is typical for money columns, 
        /// specify the string format here
        /// </summary>
        public string StringFormat { get; set; }

        /// <summary>
        /// Content Alignment (Justification)
        /// Default is left alignment
        /// </summary>
        public HorizontalAlignment Alignment { get; set; }

        /// <summary>
        /// Provides a value convertor (the moneyValueConverter is implemented to right align the money columns)
        /// </summary>
        public IValueConverter ValueConvertor { get; set; }
    }
}
