/*
 * Date-range filter with a jobs selector. Every constructor except the parameterless one chains to
 * the one taking an ISelectionControl, which adds the "Jobs:" row and subscribes to its events.
 * The selection handler records the job ids, whether All was chosen and the inactive flag.
 * GetReportParams appends SELECTEDJOBS, SHOWINACTIVEJOBS and SELECTEDALLJOBS once the base date
 * parameters validate. Callers can add filter keys to the combo through AddJobsFilter or
 * JobsFilterParameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class ReportDateRangeWithJobCombo : ReportDateRangeWithComboPreFilterBase
    {
        private IEnumerable<int> _selectedJobs = Enumerable.Empty<int>();
        private bool _selectedAll;
        /// <summary>
        /// Shared default, also used by ReportNoDateRangeWithAllJobCombo for its control.
        /// </summary>
        public static readonly bool DefaultSelectedValueNullable = false;

        /// <summary>
        /// Starts true, matching the fallback used when a selection carries no inactive flag.
        /// </summary>
        private bool _showInactiveJobs = true;
        protected readonly ISelectionControl _cmbJobs;

        /// <summary>
        /// This path never sets _cmbJobs or adds a combo, so members that read _cmbJobs rely on one
        /// of the other constructors.
        /// </summary>
        public ReportDateRangeWithJobCombo()
        {
            //for "InitializeComponent"
        }
        /// <param name="selectedValueNullable">
        ///    when true, 
        ///    <para>  in the combitemfilter.EntitySelection,  Add instance of AllJobsSelectionControl displays the first entry as 'All'</para>
        ///    <para>  in the combitemfilter.EntitySelection, add instance of JobsSelectionControl displays the first entry as 'None'</para>
        /// </param>
        public ReportDateRangeWithJobCombo(IReportDataViewModel reportDataViewModel, ISelectionControl control, bool selectedValueNullable)
            : this(reportDataViewModel, control)
        {
            // Set after the chained constructor has already added the control to the grid.
            control.IsSelectedValueNullable = selectedValueNullable;
        }

        public ReportDateRangeWithJobCombo(IReportDataViewModel reportDataViewModel, bool selectedValueNullable)
            : this(
                reportDataViewModel, 
                new JobsSelectionControl
                {
                    Width = DefaultFilterProperties.DefaultWideComboWidth, 
                    IsSelectedValueNullable = selectedValueNullable
                })
        {
        }

        public ReportDateRangeWithJobCombo(IReportDataViewModel reportDataViewModel)
            : this(reportDataViewModel, DefaultSelectedValueNullable)
        {
        }

        /// <summary>
        /// <para> param cmbJobs accept instance of either AllJobsSelectionControl or JobsSelectionControl</para>
        /// <para> cmbJobs can also be other IControl that might support Job as ItemValue</para>
        /// </summary>
        public ReportDateRangeWithJobCombo(IReportDataViewModel reportDataViewModel, ISelectionControl control) : base(reportDataViewModel)
        {
            _cmbJobs = control;
            AddComboSet("Jobs:", _cmbJobs, DefaultFilterProperties.DefaultWideComboWidth);
            _cmbJobs.EntitySelectionBrowseButtonClicked += OnCmbJobsBrowseButtonClicked;
            _cmbJobs.EntitySelectionChanged += OnCmbJobsEntitySelectionChanged;
        }

        /// <summary>
        /// Gets whether the selected value for the job is nullable
        /// </summary>
        public bool IsSelectedValueNullable { get { return _cmbJobs.IsSelectedValueNullable; } }

        /// <summary>
        /// Gets or sets the combo job filter parameters
        /// </summary>
        public RFDataParameterCollection JobsFilterParameters
        {
            get { return _cmbJobs.FilterParameters; }
            set { _cmbJobs.FilterParameters = value; }
        }


        public IEnumerable<int> SelectedJobs
        {
            get { return _selectedJobs; }
            set { _selectedJobs = value; }
        }

        public bool ShowInactiveJobs
        {
            get { return _showInactiveJobs; }
            set { _showInactiveJobs = value; }
        }

        public bool SelectedAll
        {
            get { return _selectedAll; }
        }

        public void AddJobsFilter(string key, object value)
        {
            // A null collection is replaced by a new one; an existing key is overwritten.
            RFDataParameterCollection filter = _cmbJobs.FilterParameters ?? new RFDataParameterCollection();
            filter[key] = value;
            _cmbJobs.FilterParameters = filter;
        }

        public override bool ResetFilters()
        {
            // The base result is ignored: this always returns true after clearing job ids and
            // restoring ShowInactiveJobs to true.
            base.ResetFilters();
            _selectedJobs = Enumerable.Empty<int>();
            _showInactiveJobs = true;
            return true;
        }

        public override RFDataParameterCollection GetReportParams()
        {
            try
            {
                base.GetReportParams();
                if (!HasError)
                {
                    DataViewModel.SetReportParameter("SELECTEDJOBS", SelectedJobs != null && SelectedJobs.Any() ? SelectedJobs : null);
                    DataViewModel.SetReportParameter("SHOWINACTIVEJOBS", ShowInactiveJobs);
                    // Sent as null when the selector is not nullable, otherwise as the SelectedAll
                    // flag.
                    DataViewModel.SetReportParameter("SELECTEDALLJOBS", !IsSelectedValueNullable ? null : (bool?)SelectedAll); 
                }
                return DataViewModel.DataParameters;
            }
            catch (Exception ex)
            {
                // Shows the stack trace in a message box, then rethrows the original exception.
                System.Windows.MessageBox.Show(ex.StackTrace);
                throw;               
            }
        }
        private void OnCmbJobsBrowseButtonClicked(object sender, EventArgs e)
        {
            _cmbJobs.PreSelectedIds = SelectedJobs;
        }

        private void OnCmbJobsEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // A new selection clears any earlier error state.
            HasError = false;
            _selectedJobs = args.EntitySelection.SelectionType ==
                            EntitySelectionType.None ? Enumerable.Empty<int>() : args.EntitySelection.SelectedEntityIds;
            // All counts only when the selector is nullable; otherwise _selectedAll stays false.
            _selectedAll = IsSelectedValueNullable && args.EntitySelection.SelectionType == EntitySelectionType.All;
            // A missing flag means true, the same as the field's initial value.
            _showInactiveJobs = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault(true);
        }

    }
}
