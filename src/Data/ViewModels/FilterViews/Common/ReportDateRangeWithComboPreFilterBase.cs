/*
 * Date-range pre-filter for reports, which other filter views extend with extra selection rows.
 * The constructor loads FROMDATE and TODATE from the data view model into two date pickers. It
 * also records default dates that later decide whether the filter is dirty. Subclasses call
 * AddComboSet to append a labelled selection control on a new grid row. GetReportParams validates
 * the pickers, writes the range back only when it passes, and leaves HasError for subclasses to
 * check before adding their own parameters.
 */
using System;
using System.Windows.Controls;
using VALNEVIK.Huxley.Utilities;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.UI.Framework.Exception;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public partial class ReportDateRangeWithComboPreFilterBase : Base.ReportPrimaryFiltersView, IReportPreFiltersView, IReportFilterViewLayoutDetails
    {
        #region Private members
        
        /// <summary>
        /// Count of combos added so far; it is also the grid row of the newest combo, so the first
        /// one goes to row 1.
        /// </summary>
        private int _addedCombos;

        /// <summary>
        /// Defaults that IsDirty and ResetFilters compare against; _defaultFrom is kept at midnight
        /// and _defaultTo with SetTimeForDateToFilter applied, matching how From and To read the
        /// pickers.
        /// </summary>
        private DateTime? _defaultFrom;
        private DateTime? _defaultTo;

        #endregion

        #region Constructors
        public ReportDateRangeWithComboPreFilterBase()
            : this(null)
        {
        }

        public ReportDateRangeWithComboPreFilterBase(IReportDataViewModel reportDataViewModel)
            : base(reportDataViewModel)
        {
            InitializeComponent();

            // In the designer there is no data view model to read, so setup stops once the XAML is
            // built.
            if (IsInDesignMode)
            {
                return;
            }

            DateFilterBlinkyMessage = bmDateFilter;
            // Defaults run from the first day of the current month to today; if those fail the
            // date checks, SetDefaultDates falls back to the month of the financial year start.
            SetDefaultDates(DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()), DateUtility.TodayForClient());

            // Saved report parameters take precedence; the values given here apply only when
            // FROMDATE or TODATE are not set.
            DateTime from = DataViewModel.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime to = DataViewModel.GetReportParameter("TODATE", DateUtility.TodayForClient());

            InitialiseDateRanges(from, to);
        }

        /// <summary>
        /// Throws HuxleyUIException with CannotCast when the control is not a UserControl, before
        /// the counter moves, so a failed call adds nothing. The label goes right-aligned in column
        /// 0 and the control in column 1, spanning DefaultComboGridSpan columns.
        /// </summary>
        protected void AddComboSet(string label, ISelectionControl control, double controlWidth)
        {
            UserControl selectionControl = control as UserControl;
            if (selectionControl == null)
            {
                throw new HuxleyUIException(UIExceptionCode.CannotCast);
            }

            _addedCombos++;

            // Reuses a row the grid already defines and adds one only when needed: with two rows
            // defined, combo 1 takes the existing row 1, while combo 2 adds row 2.
            if (gdMain.RowDefinitions.Count <= _addedCombos)
            {
                gdMain.RowDefinitions.Add(new RowDefinition { Height = DefaultFilterProperties.DefaultRowHeight });
            }

            //Label
            var textBlock = new TextBlock
            {
                Text = label,
                Margin = DefaultFilterProperties.DefaultMargin,
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right
            };

            textBlock.SetValue(Grid.RowProperty, _addedCombos);
            // Names carry the combo index, e.g. TextBlock2 and Control2 for the second combo.
            textBlock.Name = "TextBlock" + _addedCombos;
            gdMain.Children.Add(textBlock);

            //Combo
            selectionControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            selectionControl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            selectionControl.SetValue(Grid.ColumnProperty, 1);
            selectionControl.SetValue(Grid.ColumnSpanProperty, DefaultFilterProperties.DefaultComboGridSpan);
            selectionControl.SetValue(Grid.RowProperty, _addedCombos);
            selectionControl.Margin = DefaultFilterProperties.DefaultMargin;
            selectionControl.Height = DefaultFilterProperties.DefaultContolHeight;
            selectionControl.Width = controlWidth;
            selectionControl.Name = "Control" + _addedCombos;

            gdMain.Children.Add(selectionControl);
        }

        #endregion

        #region Event handlers/methods

        private bool ValidateFromDate()
        {
           return IsDateChangeAllowed(dtpFromDate.SelectedDate, true);
        }

        private bool ValidateToDate()
        {
            return IsDateChangeAllowed(dtpToDate.SelectedDate);
        }

        /// <summary>
        /// Accepts the pair only when both dates pass IsDateChangeAllowed with false as the last
        /// argument. Otherwise the defaults become the first to last day of the month containing
        /// CurrentFinancialYearStartDate. For example, a start in mid-month gives that whole month.
        /// </summary>
        private void SetDefaultDates(DateTime from, DateTime to)
        {
            if (IsDateChangeAllowed(from, true, false) && IsDateChangeAllowed(to, false, false))
            {
                _defaultFrom = from.Date;
                _defaultTo = to.SetTimeForDateToFilter();
            }
            else
            {
                _defaultFrom = DateUtility.GetFirstDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate); ;
                _defaultTo = DateUtility.GetLastDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter();
            }
            IsValid = true;
        }

        public void InitialiseDateRanges(DateTime? from, DateTime? to)
        {
           InitialiseDateRanges(from, to, false);
        }

        /// <summary>
        /// With isReportSampling, failing dates are replaced by the financial-year-month fallback,
        /// and given dates also become the new defaults so they don't count as a change. Without
        /// it, dates are written unchecked. Picker events are suppressed either way.
        /// </summary>
        public void InitialiseDateRanges(DateTime? from, DateTime? to, bool isReportSampling)
        {
            if (isReportSampling)
            {
                if (IsDateChangeAllowed(from, true, false) && IsDateChangeAllowed(to, false, false))
                {
                    dtpFromDate.ChangeDateWithEventSuppressed(from);
                    dtpToDate.ChangeDateWithEventSuppressed(to.SetTimeForDateToFilter());
                }
                else
                {
                    dtpFromDate.ChangeDateWithEventSuppressed(DateUtility.GetFirstDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate));
                    dtpToDate.ChangeDateWithEventSuppressed(DateUtility.GetLastDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter());
                }

                if (from.HasValue && to.HasValue)
                    SetDefaultDates(from.Value, to.Value);
            }
            else
            {
                dtpFromDate.ChangeDateWithEventSuppressed(from);
                dtpToDate.ChangeDateWithEventSuppressed(to.SetTimeForDateToFilter());
            }

            IsValid = true;
        }
        /// <summary>
        /// Its own check reads the dates already in the pickers: a to-date earlier than the
        /// from-date shows the error, sets IsValid false and returns false without consulting the
        /// base rules.
        /// </summary>
        protected override bool IsDateChangeAllowed(DateTime? newDate, bool isFromDate)
        {
            ResetMessage();
            if (dtpToDate.SelectedDate != null)
            {
                if (dtpFromDate.SelectedDate != null)
                {
                    if (dtpToDate.SelectedDate.Value < dtpFromDate.SelectedDate.Value)
                    {                        
                        ShowErrorMessage(RFStrings.ErrMsg_SelectADateIsAfterStartDate);
                        IsValid = false;
                        return false;
                    }
                }
            }
            return base.IsDateChangeAllowed(newDate, isFromDate);
        }

        #endregion


        #region IReportPreFiltersView Members

        public DateTime? From
        {
            get { return dtpFromDate.SelectedDate; }
        }

        public DateTime? To
        {
            get { return dtpToDate.SelectedDate.SetTimeForDateToFilter(); }
        }

        /// <summary>
        /// Dirty when either picker differs from its default; with Nullable equality a cleared
        /// picker counts as dirty against a set default.
        /// </summary>
        private bool IsDirty
        {
            get { return From.Equals(_defaultFrom) == false || To.Equals(_defaultTo) == false; }
        }

        public override bool HasFilters
        {
            get { return IsDirty; }
        }

        /// <summary>
        /// Returns false when nothing differs; otherwise restores only the differing pickers, with
        /// events suppressed.
        /// </summary>
        public override bool ResetFilters()
        {
            ResetMessage();
            if (!IsDirty)
                return false;
            
            if (dtpFromDate.SelectedDate.Equals(_defaultFrom) == false)
                dtpFromDate.ChangeDateWithEventSuppressed(_defaultFrom);
            if (dtpToDate.SelectedDate.Equals(_defaultTo) == false)
                dtpToDate.ChangeDateWithEventSuppressed(_defaultTo);

            return true;
        }

        /// <summary>
        /// The from restriction is captured before the to check, whose ResetMessage clears the from
        /// message; if one was hit, the from check runs again so its message shows. A valid,
        /// complete range is stored in DateFiltersStore.
        /// </summary>
        public override bool Validate()
        {
            dtpFromDate.ValidateText();
            dtpToDate.ValidateText();

            bool isValidFromDate = ValidateFromDate();
            var currentRestrictionHit = LastDateRestrictionHitted;

            bool isValidToDate = ValidateToDate();

            if (currentRestrictionHit != DataModelsService.DateRestrictionType.None)
            {
                ValidateFromDate();
            }

            var isValid = isValidFromDate && isValidToDate;
            if (!isValid && bmDateFilter != null)
                bmDateFilter.ShowPopup(true);

            if (isValid && From != null && To != null)
            {
                DateFiltersStore.Store(new DateFilterEntry{FromDate = From.Value, ToDate = To.Value});
            }
            return isValid;
        }

        /// <summary>
        /// Gets the report parameters in a collection
        /// </summary> 
        public virtual RFDataParameterCollection GetReportParams()
        {
            // HasError is set on every call, so subclasses read it right after calling this; the
            // collection is returned even when the dates fail.
            HasError = !Validate();
            if (!HasError)
            {
                DataViewModel.SetReportParameter("FROMDATE", From);
                DataViewModel.SetReportParameter("TODATE", To);
            }
            return DataViewModel.DataParameters;
        }
        #endregion
        #region IReportFilterViewLayoutDetails implementation
        public bool HasError { get; protected set; }
        public void ShowErrorMessage()
        {
        }

        public int NumberFilterRows { get { return gdMain.RowDefinitions.Count; } }

        #endregion
    }
}
