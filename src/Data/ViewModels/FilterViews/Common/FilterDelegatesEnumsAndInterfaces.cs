using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Signature of the handlers for amount filter changes. The new values travel in
    /// AmountChangedEventArgs.
    /// </summary>
    public delegate void AmountChangedHandler(object sender, AmountChangedEventArgs args);

    /// <summary>
    /// Handler for a change to a plain date range. The args carry the new range.
    /// </summary>
    public delegate void DateRangeChangedRoutedEventHandler(object sender, DateRangeChangedRoutedEventArgs e);

    /// <summary>
    /// Raised by selection controls when the chosen entities change.
    /// </summary>
    public delegate void EntitySelectionChangedHandler(object sender, EntitySelectionChangedEventArgs args);

    /// <summary>
    /// Describes how many entities the user picked. Each value needs its own query shape.
    /// </summary>
    public enum EntitySelectionType
    {
        /// <summary>
        /// Zero, so a default or uninitialised value reads as "nothing selected".
        /// </summary>
        None = 0,
        /// <summary>
        /// One entity is chosen.
        /// </summary>
        Single,
        /// <summary>
        /// Every entity is chosen. Queries can skip the ID filter altogether.
        /// </summary>
        All,
        /// <summary>
        /// A subset is chosen, which needs an ID list.
        /// </summary>
        Multiple
    }

    /// <summary>
    /// A year given as an offset from the current year: -1 is last year, 0 is this year and +1 is
    /// next year. This allows arithmetic such as currentYear + (int)type.
    /// </summary>
    public enum FinancialYearTypes
    {
        /// <summary>
        /// A value far outside the offset range, so that it can never be mistaken for a real
        /// offset. Check for it before doing any year arithmetic.
        /// </summary>
        Unknown = -99,
        /// <summary>
        /// Declared before ThisYear, but the numbers, not the order of declaration, decide
        /// comparisons and casts.
        /// </summary>
        NextYear = 1,
        ThisYear = 0,
        LastYear = -1
    }

    /// <summary>
    /// Handler for fiscal date range changes.
    /// </summary>
    public delegate void FiscalDateRangeChangedRoutedEventHandler(object sender, FiscalDateRangeChangedRoutedEventArgs args);

    /// <summary>
    /// Lets filter code read the card type from a GST card-type combo box without depending on the
    /// control class.
    /// </summary>
    internal interface IGstCardTypeComboBox
    {
        #region Properties

        /// <summary>
        /// The raw selected item of the combo box.
        /// </summary>
        object SelectedItem { get; set; }

        /// <summary>
        /// The selected item as a typed card-type filter item.
        /// </summary>
        CardTypeFilterItem SelectedCardType { get; }

        #endregion
    }

    /// <summary>
    /// Common contract for entity selection controls. It lets filter views size them, feed them
    /// query parameters and preselect entries.
    /// </summary>
    public interface ISelectionControl
    {
        #region Properties

        /// <summary>
        /// Width of the control in device-independent units, as WPF uses.
        /// </summary>
        double Width { get; set; }

        /// <summary>
        /// gets / sets whether or not the selected value can be null
        /// </summary>
        bool IsSelectedValueNullable { get; set; }

        /// <summary>
        /// gets / sets the parameters to be used in the data being bound to the underlying list box control
        /// </summary>
        VALNEVIK.Huxley.RF.API.Core.ViewModels.RFDataParameterCollection FilterParameters { get; set; }

        /// <summary>
        /// gets / sets the integers that are to be pre-selected when the filter window loads up
        /// </summary>
        System.Collections.Generic.IEnumerable<int> PreSelectedIds { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Sets the is show inactive items.
        /// </summary>
        /// <param name="isShowInactiveItems">if set to <c>true</c> [is show inactive items].</param>
        void SetIsShowInactiveItems(bool isShowInactiveItems);

        #endregion

        #region Event Handlers

        /// <summary>
        /// Occurs when [entity selection browse button clicked].
        /// </summary>
        event EventHandler EntitySelectionBrowseButtonClicked;

		/// <summary>
		/// Occurs when [entity selection changed].
		/// </summary>
		event EntitySelectionChangedHandler EntitySelectionChanged;

        #endregion
    }

    /// <summary>
    /// Exposes the caption TextBlock, so that hosts can change the label text.
    /// </summary>
    internal interface ISelectionControlWithTextBlock
    {
        #region Properties

        /// <summary>
        /// Label of the selection control.
        /// </summary>
        System.Windows.Controls.TextBlock TxtLabel { get; }

        #endregion
    }

    /// <summary>
    /// Text search over read-only rows for selection windows. T must be a reference type that
    /// implements IRFDataModel.
    /// </summary>
    public interface ISelectionWindowHelper<T> where T : class, VALNEVIK.Huxley.RF.API.Core.ViewModels.IRFDataModel
    {
        #region Public Methods

        /// <summary>
        /// Returns true when the row matches rawKeyword. additionalFormatFields maps a field name
        /// to a formatter that is applied before matching, so that values are searched as they are
        /// displayed.
        /// </summary>
        bool FindInReadOnlyDataRow(T row, string rawKeyword, IDictionary<string, Func<string, string>> additionalFormatFields);

        #endregion
    }

    /// <summary>
    /// Handler for payroll date range changes.
    /// </summary>
    public delegate void PayrollDateRangeChangedRoutedEventHandler(object sender, PayrollDateRangeChangedRoutedEventArgs args);

    /// <summary>
    /// Payroll year as an offset from the current payroll year. It uses the same numbers as
    /// FinancialYearTypes, but the two are separate types and need a cast to convert.
    /// </summary>
    public enum PayrollYearTypes
    {
        /// <summary>
        /// A sentinel outside the offset range. Check for it before doing any arithmetic.
        /// </summary>
        Unknown = -99,
        NextYear = 1,
        ThisYear = 0,
        LastYear = -1
    }

    /// <summary>
    /// Handler for a change to a single fiscal report date.
    /// </summary>
    public delegate void ReportFiscalDateChangedRoutedEventHandler(object sender, ReportFiscalDateChangedRoutedEventArgs args);

    /// <summary>
    /// Tells how a statement date is chosen. No member is zero, so default(SelectedByMode) does not
    /// match any named value.
    /// </summary>
    public enum SelectedByMode
    {
        /// <summary>
        /// The date is typed in by the user.
        /// </summary>
        EnteredStatementDate = 0x1,
        /// <summary>
        /// The date is picked from the statement dates already recorded.
        /// </summary>
        ListOfRecordedStatementDates = 0x2
    }

    /// <summary>
    /// Handler for a combined change to the transaction and session date ranges.
    /// </summary>
    public delegate void TransactionAndSessionDateRangeChangedRoutedEventHandler(object sender, TransactionAndSessionDateRangeChangedRoutedEventArgs e);

    /// <summary>
    /// Sets which journal entries are included with respect to year-end adjustments.
    /// </summary>
    public enum TransactionMode
    {
        /// <summary>
        /// Zero, so the default includes every transaction.
        /// </summary>
        All = 0,
        /// <summary>
        /// Leaves out the year-end adjustment entries.
        /// </summary>
        ExcludeYearEndAdjustment,
        /// <summary>
        /// Shows only the year-end adjustment entries.
        /// </summary>
        YearEndAdjustmentOnly
    }
}
