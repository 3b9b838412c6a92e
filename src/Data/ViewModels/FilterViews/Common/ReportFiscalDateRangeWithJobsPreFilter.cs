/*
 * Extends the fiscal date range filter with a jobs row, a label plus a job selection control,
 * appended as a new last grid row. The selection control's events keep SelectedJobs and
 * ShowInactiveJobs in step with the user's choice. GetReportParams writes those values, the date
 * range and the period into the view model's report parameters. A second constructor swaps the
 * default JobsSelectionControl for a supplied one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Presentation;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class ReportFiscalDateRangeWithJobsPreFilter : ReportFiscalDateRangeFilter, IReportPreFiltersView
    {
        /// <summary>
        /// Names given to the jobs control and its label; the replacing constructor finds the old
        /// label by JobsComboLabelName.
        /// </summary>
        public static string JobsComboName = "Control1";
        public static string JobsComboLabelName = "JobComboLabel";

        public static string JobsComboLabelText = "Jobs:";

        /// <summary>
        /// With one argument, null resolves to the constructor taking the optional bool, so the
        /// to-date defaults to the last day of the month.
        /// </summary>
        public ReportFiscalDateRangeWithJobsPreFilter() : this(null) { }

        /// <summary>
        /// The job control is assigned only after the chained constructor has run, so the
        /// JobsSelectionControl that AddJobFilterControl has already created is removed and the
        /// supplied control is added in its place.
        /// </summary>
        public ReportFiscalDateRangeWithJobsPreFilter(IReportDataViewModel reportDataViewModel, ISelectionControl jobSelectionControl) : this(reportDataViewModel, true)
        {
            // Handlers are unhooked first so the discarded control can no longer update
            // SelectedJobs.
            var defaultCombo = _jobsCombo;
            defaultCombo.EntitySelectionBrowseButtonClicked -= OnCmbJobsBrowseButtonClicked;
            defaultCombo.EntitySelectionChanged -= OnCmbJobsEntitySelectionChanged;
            if (defaultCombo is UIElement) grdMain.Children.Remove((UIElement)defaultCombo);
            var defaultLabel = grdMain.Children.OfType<TextBlock>().FirstOrDefault(t => t.Name == JobsComboLabelName);
            if (defaultLabel != null) grdMain.Children.Remove(defaultLabel);
            // Removes the last row, the one the chained constructor added, so AddJobFilterControl
            // can add a fresh one and the row count ends up unchanged.
            grdMain.RowDefinitions.RemoveAt(grdMain.RowDefinitions.Count - 1);
            _jobsCombo = jobSelectionControl;
            AddJobFilterControl();
        }

        public ReportFiscalDateRangeWithJobsPreFilter(IReportDataViewModel reportDataViewModel, bool defaultToDateIsLastDayOfMonth = true)
            : base(reportDataViewModel, defaultToDateIsLastDayOfMonth)
        {
            // An empty job selection with inactive jobs shown is the default state, the same one
            // ResetFilters restores.
            ShowInactiveJobs = true;
            this.SelectedJobs = Enumerable.Empty<int>();
            AddJobFilterControl();
            SetDates();
        }

        private void SetDates()
        {
            // Saved FROMDATE and TODATE parameters win; otherwise, if today is the 17th, From
            // defaults to the 1st of this month and To to the 17th.
            var fromDate = DataViewModel.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient.Invoke()));
            var toDate = DataViewModel.GetReportParameter("TODATE", DateUtility.TodayForClient.Invoke());
            DateRestrictions = new List<DateRestrictionType>
            {
                DateRestrictionType.Today, 
                DateRestrictionType.DateIsBeforePreFix, 
                DateRestrictionType.DateIsBeforeFollowingFiscalYearStartOrToday, 
                DateRestrictionType.None
            };
            InitialiseDateRanges(fromDate, toDate, false, false);
        }

        private void AddJobFilterControl()
        {
            // The row is appended after whatever rows the base view already has, and newRowIndex
            // is its index.
            grdMain.RowDefinitions.Add(new RowDefinition { Height = DefaultFilterProperties.DefaultRowHeight });
            var newRowIndex = grdMain.RowDefinitions.Count - 1;
            var lbl = new TextBlock
                          {
                              Text = JobsComboLabelText,
                              Margin = DefaultFilterProperties.DefaultMargin,
                              VerticalAlignment = VerticalAlignment.Center,
                              HorizontalAlignment = HorizontalAlignment.Right,
                              Name = JobsComboLabelName
                          };

            lbl.SetValue(Grid.RowProperty, newRowIndex);
            lbl.SetValue(Grid.ColumnProperty, 0);
            grdMain.Children.Add(lbl);
            // A default control is created only when none has been assigned, so the replacing
            // constructor's control is reused here.
            if (_jobsCombo == null) _jobsCombo = new JobsSelectionControl();
            _jobsCombo.Width = DefaultFilterProperties.DefaultWideComboWidth;
            _jobsCombo.IsSelectedValueNullable = false;
            // Sizing and naming apply only to UserControls, and grid placement only to UIElements.
            // Event wiring below applies to any ISelectionControl.
            if (_jobsCombo is UserControl)
            {
                var control = (UserControl)_jobsCombo;
                control.Margin = DefaultFilterProperties.DefaultMargin;      
                control.Height = DefaultFilterProperties.DefaultContolHeight;
                control.VerticalAlignment = VerticalAlignment.Center;
                control.HorizontalAlignment = HorizontalAlignment.Left;
                control.Name = JobsComboName;
            }

            if (_jobsCombo is UIElement)
            {
                var element = (UIElement)_jobsCombo;
                element.SetValue(Grid.RowProperty, newRowIndex);
                element.SetValue(Grid.ColumnProperty, 1);
                element.SetValue(Grid.ColumnSpanProperty, DefaultFilterProperties.DefaultComboGridSpan);
                grdMain.Children.Add(element);
            }
            _jobsCombo.EntitySelectionBrowseButtonClicked += OnCmbJobsBrowseButtonClicked;
            _jobsCombo.EntitySelectionChanged += OnCmbJobsEntitySelectionChanged;
        }

        public RFDataParameterCollection JobFilterParameters
        {
            get
            {
                return _jobsCombo.FilterParameters;
            }
            set
            {
                _jobsCombo.FilterParameters = value;
            }
        }

        public void AddJobsFilter(string key, object value)
        {
            // A new collection is created when none exists; an existing value under the same key
            // is overwritten.
            var filterParams = _jobsCombo.FilterParameters ?? new RFDataParameterCollection();
            filterParams[key] = value;
            _jobsCombo.FilterParameters = filterParams;
        }

        public IEnumerable<int> SelectedJobs { get; set; }

        public bool ShowInactiveJobs { get; set; }

        private ISelectionControl _jobsCombo;
        

        public override bool ResetFilters()
        {
            // Base filters are reset first, then the jobs values return to their constructor
            // defaults.
            base.ResetFilters();
            SelectedJobs = Enumerable.Empty<int>();
            ShowInactiveJobs = true;
            return true;
        }

        public RFDataParameterCollection GetReportParams()
        {
            // A null or empty selection is sent as a null parameter rather than an empty list.
            DataViewModel.SetReportParameter("SELECTEDJOBS", SelectedJobs == null || !SelectedJobs.Any() ? null : SelectedJobs);
            DataViewModel.SetReportParameter("SHOWINACTIVEJOBS", ShowInactiveJobs);
            DataViewModel.SetReportParameter("FROMDATE", From);
            DataViewModel.SetReportParameter("TODATE", To);
            DataViewModel.SetReportParameter("PERIOD", SelectedFinancialYearType);
            return DataViewModel.DataParameters;
        }

        public bool HasError { get; private set; }

        public void ShowErrorMessage()
        {
        }

        private void OnCmbJobsBrowseButtonClicked(object sender, System.EventArgs e)
        {
            // Opening the browser preselects the jobs currently chosen.
            _jobsCombo.PreSelectedIds = SelectedJobs;
        }

        private void OnCmbJobsEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            HasError = false;
            // An "All" selection is stored as an empty list, the same form as the default. A null
            // show-inactive flag counts as true.
            SelectedJobs = args.EntitySelection.SelectionType == EntitySelectionType.All
                               ? Enumerable.Empty<int>()
                               : args.EntitySelection.SelectedEntityIds;
            ShowInactiveJobs = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault(true);
        }
    }
}
