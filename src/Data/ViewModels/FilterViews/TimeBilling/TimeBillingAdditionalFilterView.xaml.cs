/*
 * Additional filter panel for the time billing reports. It adapts its fields to the report that
 * its DataViewModel belongs to. CustomizableRoutine maps the runtime type of the view model to a
 * ReportMode. That mode decides which identifier, slip note, ID and amount fields are collapsed,
 * and whether the custom list and jobs tabs are shown. In Customer mode it also loads the three
 * custom list combo boxes. ValidateView clears custom list text that matches no item. The
 * properties expose the field values under their FieldMapper keys.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Data.MetaModels.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Presentation.API.Common;
using VALNEVIK.Huxley.Presentation.API.FilterDependencyManagers;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
    /// <summary>
    /// Code behind of VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling.TimeBillingAdditionalFilterView
    /// </summary>
    public partial class TimeBillingAdditionalFilterView : CustomControlHost
    {
        #region report mode

        /// <summary>
        /// Selects the layout of the panel. CustomizableRoutine sets it from the view model type,
        /// and the visibility rules below test it.
        /// </summary>
        private enum ReportMode
        {
            Activity,
            ActivityLog,
            Customer,
            Employee,
            Job,
            Productivity,
            ActivityList,
            UnprocessedActivitySlips
        }

        /// <summary>
        /// The current report mode.
        /// </summary>
        private ReportMode _mode = ReportMode.Customer;

        #endregion

        /// <summary>
        /// Additional Filter key names - total 9 keys
        /// </summary>
        public enum MappingKeys
        {
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            IDFrom,
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            IDTo,
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            AmountFrom,
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            AmountTo,
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            SlipNotes,
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            Identifiers,
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            CustomList1,
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            CustomList2,
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            CustomList3
        }

        /// <summary>
        /// Initialises a Time Billing Detail Report AdditionalFilterView
        /// </summary>
        public TimeBillingAdditionalFilterView()
        {
            // Only builds the controls. The layout for each report is applied later, in
            // CustomizableRoutine.
            InitializeComponent();
        }

        /// <summary>
        /// The Customized Routine
        /// </summary>
        public override void CustomizableRoutine()
        {
            // The checks run in order and the first match wins. Summary and detail view models of
            // the same kind share one mode, so CustomerSlipSummaryDataViewModel gives Customer. If
            // no type matches, _mode keeps its previous value, which starts as Customer.
            if (DataViewModel is ActivityLogDetailDataViewModel)
                _mode = ReportMode.ActivityLog;
            
            else if (DataViewModel is ActivitySlipDetailDataViewModel)
                _mode = ReportMode.Activity;

            else if (DataViewModel is CustomerSlipDetailDataViewModel || DataViewModel is CustomerSlipSummaryDataViewModel)
                _mode = ReportMode.Customer;

            else if (DataViewModel is EmployeeSlipDetailDataViewModel || DataViewModel is EmployeeSlipSummaryDataViewModel)
                _mode = ReportMode.Employee;

            else if (DataViewModel is JobSlipDetailDataViewModel || DataViewModel is JobSlipSummaryDataViewModel)
                _mode = ReportMode.Job;

            else if (DataViewModel is ProductivityHourlyDetailDataViewModel || DataViewModel is ProductivityHourlySummaryDataViewModel)
                _mode = ReportMode.Productivity;

            else if (DataViewModel is OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel)
                _mode = ReportMode.UnprocessedActivitySlips;

            else if (DataViewModel is OtherTimeBillingReportsActivitiesListDataViewModel)
                _mode = ReportMode.ActivityList;

            // identifers
            if (_mode != ReportMode.ActivityLog && _mode != ReportMode.Productivity)
            {
                // Identifiers stay visible only in ActivityLog and Productivity modes. For
                // example, Job mode collapses both the text box and its label.
                this.txtIdentifiers.Visibility = Visibility.Collapsed;
                this.lblIdentifiers.Visibility = Visibility.Collapsed;   
            }

            if (_mode == ReportMode.UnprocessedActivitySlips)
            {
                // Unprocessed activity slips hide slip notes, the ID range and the amount range,
                // each with its label. txtIdentifiers was already collapsed above, because this
                // mode is neither ActivityLog nor Productivity.
                this.txtSlipNotes.Visibility = Visibility.Collapsed;
                this.idControl.Visibility = Visibility.Collapsed;
                this.amtControl.Visibility = Visibility.Collapsed;
                this.lblID.Visibility = Visibility.Collapsed;
                this.lblSlipNotes.Visibility = Visibility.Collapsed;
                this.lblAmountFrom.Visibility = Visibility.Collapsed;
                this.txtIdentifiers.Visibility = Visibility.Collapsed;
            }

            // custom list
            if (_mode == ReportMode.Customer)
            {
                // Each bind pairs a list index (0, 1, 2) with its combo box. The lists are loaded
                // only in Customer mode.
                var helper = new FilterViewHelper();
                var customListBinds = new[]
                {
                    new CustomListBind(0, null, this.cmbCustom1),
                    new CustomListBind(1, null, this.cmbCustom2),
                    new CustomListBind(2, null, this.cmbCustom3)
                };

                // The binds go in index order, matching cmbCustom1 to cmbCustom3.
                helper.LoadCustomLists(customListBinds, 2);
            }

            // The custom list tab shows only in Customer and UnprocessedActivitySlips modes. The
            // jobs tab below is hidden for the Job, ActivityList and UnprocessedActivitySlips
            // modes.
            this.tabCustomList.Visibility = _mode == ReportMode.Customer || _mode == ReportMode.UnprocessedActivitySlips
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;

            // jobs
            this.tabJobs.Visibility = _mode != ReportMode.Job && _mode != ReportMode.ActivityList && _mode != ReportMode.UnprocessedActivitySlips
                                          ? Visibility.Visible
                                          : Visibility.Collapsed;
        }

        #region INTERFACES 

        /// <summary>
        /// Clears custom list entries that match no list item.
        /// </summary>
        /// <param name="viewIndex"></param>
        /// <returns>Form validation status.</returns>
        public override bool ValidateView(int viewIndex)
        {
            // Text typed into an editable combo box that matches no item leaves SelectedIndex at
            // -1. Clearing it keeps the visible text in line with the CustomList getters, which
            // would return null for it. For example, typing an entry not in the list empties the
            // box.
            if (!string.IsNullOrEmpty(this.cmbCustom1.Text) && this.cmbCustom1.SelectedIndex < 0)
                this.cmbCustom1.Text = string.Empty;

            if (!string.IsNullOrEmpty(this.cmbCustom2.Text) && this.cmbCustom2.SelectedIndex < 0)
                this.cmbCustom2.Text = string.Empty;

            if (!string.IsNullOrEmpty(this.cmbCustom3.Text) && this.cmbCustom3.SelectedIndex < 0)
                this.cmbCustom3.Text = string.Empty;

            // The result is true for every viewIndex, so these checks only clean up input and
            // never block the view.
            return true;
        }

        #endregion

        #region UI BINDINGS

        /// <summary>
        /// Get or set the Identifiers filter value.
        /// </summary>
        [FieldMapper(MappingKeys.Identifiers)]
        public string Identifiers
        {
            // The text passes through DefaultWhenBlank with null as the default, so what is read
            // may differ from what was set.
            get { return this.txtIdentifiers.Text.DefaultWhenBlank(null); }
            set { this.txtIdentifiers.Text = value; }
        }

        /// <summary>
        /// Get or set the SlipNotes filter value.
        /// </summary>
        [FieldMapper(MappingKeys.SlipNotes)]
        public string SlipNotes
        {
            // Handled the same way as Identifiers: txtSlipNotes text passes through
            // DefaultWhenBlank(null).
            get { return this.txtSlipNotes.Text.DefaultWhenBlank(null); }
            set { this.txtSlipNotes.Text = value; }
        }

        /// <summary>
        /// Get or set the CustomList1 filter value.
        /// </summary>
        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // The `as` cast yields null when nothing is selected or when the selected item is not
            // a string.
            get { return this.cmbCustom1.SelectedItem as string; }
            set { this.cmbCustom1.SelectedItem = value; }
        }

        /// <summary>
        /// Get or set the CustomList2 filter value.
        /// </summary>
        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            // Same as CustomList1, but for the second combo box.
            get { return this.cmbCustom2.SelectedItem as string; }
            set { this.cmbCustom2.SelectedItem = value; }
        }

        /// <summary>
        /// Get or set the CustomList3 filter value.
        /// </summary>
        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            // Same as CustomList1, but for the third combo box. With WPF, setting a value that is
            // not among the items leaves no selection.
            get { return this.cmbCustom3.SelectedItem as string; }
            set { this.cmbCustom3.SelectedItem = value; }
        }
        
        #endregion
    }
}
