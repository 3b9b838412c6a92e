/*
 * Ribbon filter panel for the activity log report that links an employee selection control and the
 * activity type and status combos to the view model's IActivityLogFilterProperties.
 * InitialiseFilterItems copies the stored filters into the controls and only then attaches change
 * handlers. From then on, each change is written back to those properties, and an employee change
 * also makes the view model raise its sorting event. SetDefaultValues runs after that, so the
 * values just loaded become the defaults that OnFiltersReset restores and HasFilters compares
 * against.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using System;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{    
    public partial class ActivityLogFilterRibbonView : ReportPrimaryFiltersView, ITimeBillingPrimaryFiltersRibbonView, IRibbonControl
    {
        /// <summary>
        /// Combo values captured at construction; a reset goes back to these rather than to a fixed
        /// value.
        /// </summary>
        private ActivityType _defaultActivityType;
        private ActivityStatus _defaultActivityStatus;
        
        public ActivityLogFilterRibbonView()
            : this(null)
        { }

        public ActivityLogFilterRibbonView(IReportDataViewModel dataViewModel)
			: base(dataViewModel)
		{
            this.InitializeComponent();
            this.InitialiseFilterItems();
            this.SetDefaultValues();
        }

        /// <summary>
        /// The as cast yields null when the report's filter properties are of another type.
        /// </summary>
        public IActivityLogFilterProperties FilterProperties
        {
            get { return DataViewModel.ReportFilterProperties as IActivityLogFilterProperties; }
        }

        public IReportDataViewProperties DataViewProperties
        {
            get { return DataViewModel.ReportDataViewProperties; }
        }
        
        public ActivityType SelectedType
        {
            get { return this.cmbActivityType.SelectedValue; }
        }

        public ActivityStatus SelectedActivityStatus
        {
            get { return this.cmbActivityStatus.SelectedValue; }
        }

        /// <summary>
        /// A hard cast, so a view model of another type throws, while null passes through as null.
        /// </summary>
        private ActivityLogDetailDataViewModel DataViewModel
        {
            get { return (ActivityLogDetailDataViewModel) base.DataViewModel; }
        }

        private void InitialiseFilterItems()
        {
            // With no view model, no stored values are loaded and no handlers are attached, so
            // combo changes are not written anywhere.
            if (this.DataViewModel == null)
            {
                return;
            }

            this.employeeSelControl.PreSelectedIds = this.FilterProperties.EmployeeSuppliersFilters;
            this.cmbActivityType.SelectedValue = FilterProperties.ActivityType;
            this.cmbActivityStatus.SelectedValue = FilterProperties.ActivityStatus;

            this.employeeSelControl.EntitySelectionBrowseButtonClicked += OnEntitySelectionBrowseButtonClicked;
            this.employeeSelControl.EntitySelectionChanged += OnEntitySelectionChanged;
            this.cmbActivityType.SelectionChanged += OnActivityTypeSelectionChanged;
            this.cmbActivityStatus.SelectionChanged += OnActivityStatusSelectionChanged;
        }

        private void OnEntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Re-apply the pre-selection from the filter properties so the browse action does not lose it.
            this.employeeSelControl.PreSelectedIds = this.FilterProperties.EmployeeSuppliersFilters;
        }

        private void OnEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Stores the new employee id selection, then asks the view model to raise its sorting
            // event with the selection control as sender.
            this.FilterProperties.EmployeeSuppliersFilters = args.EntitySelection.SelectedEntityIds;
            this.DataViewModel.RaiseSortingEvent(sender);
        }

        private void OnActivityTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FilterProperties.ActivityType = this.cmbActivityType.SelectedValue;
        }

        private void OnActivityStatusSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FilterProperties.ActivityStatus = this.cmbActivityStatus.SelectedValue;
        }

        /// <summary>
        /// Must run after InitialiseFilterItems so the defaults are the loaded filter values;
        /// without a view model they are whatever the combos start with.
        /// </summary>
        private void SetDefaultValues()
        {
            _defaultActivityType = this.SelectedType;
            _defaultActivityStatus = this.SelectedActivityStatus;
        }

        /// <summary>
        /// Clears the employee control and puts both combos back to the values captured at
        /// construction.
        /// </summary>
        public override void OnFiltersReset()
        {
            this.employeeSelControl.ResetControl();
            this.cmbActivityType.SelectedValue = _defaultActivityType;
            this.cmbActivityStatus.SelectedValue = _defaultActivityStatus;
        }

        /// <summary>
        /// True when the filter properties report filters of their own or when either combo differs
        /// from its captured default.
        /// </summary>
        public override bool HasFilters
        {
            get { return (this.FilterProperties.HasFilters ||
                         this.cmbActivityType.SelectedValue != _defaultActivityType ||
                         this.cmbActivityStatus.SelectedValue != _defaultActivityStatus); }
        }
    }
}
