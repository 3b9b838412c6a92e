/*
 * Ribbon filter view for the unprocessed activity slips report, with an employee selector and
 * combo boxes for pay frequency and processed status. Each user change flows one way: the handler
 * writes the new value into the view model's FilterPropertyProvider and then calls
 * GetDataParameters. At construction the controls are filled from the provider after the handlers
 * are attached. OnFiltersReset returns them to All, Both and an empty employee selection. Every
 * path that touches the provider first checks that the view model and its provider exist, and does
 * nothing otherwise.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	public partial class OtherTimeBillingReportsUnprocessedActivitySlipsFilterRibbonView : ReportPrimaryFiltersView
	{
		#region Constructor(s)

		public OtherTimeBillingReportsUnprocessedActivitySlipsFilterRibbonView()
		{
		}

		/// <summary>
		/// Initialises the unprocessed activity slips filter ribbon view.
		/// </summary>
        public OtherTimeBillingReportsUnprocessedActivitySlipsFilterRibbonView(OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel jobDataViewModel)
			: base(jobDataViewModel)
		{
			InitializeComponent();
			InitialiseFilterItems();
			this.Loaded += this.OnFiltersViewLoaded;
		}

		#endregion

        #region Properties

        public new OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel DataViewModel
        {
            // Null when the base view model is absent or of another type, which is why every use
            // below checks it.
            get { return base.DataViewModel as OtherTimeBillingReportsUnprocessedActivitySlipsDataViewModel; }
        }

        /// <summary>
        /// Gets the Selected Pay Frequency
        /// </summary>
		public PayFrequency SelectedType
        {
        	// Falls back to PayFrequency.All when the combo has no selection.
        	get { return cmbPayFrequency.SelectedValue; }
        }

		public ProcessedStatus SelectedStatus
		{
			get { return cmbProcessedStatus.SelectedValue; }
		}

		#endregion

        #region Initialisation methods
		/// <summary>
		/// Initialisations the filter items.
		/// </summary>
		private void InitialiseFilterItems()
		{
            this.employeesSelControl.EntitySelectionBrowseButtonClicked += this.employeesSelControl_EntitySelectionBrowseButtonClicked;
            this.employeesSelControl.EntitySelectionChanged += this.employeesSelControl_EntitySelectionChanged;

            this.cmbPayFrequency.SelectionChanged += this.cmbPayFrequency_SelectionChanged;
            this.cmbProcessedStatus.SelectionChanged += this.cmbProcessedStatus_SelectionChanged;

            // The handlers are attached before this check, so they exist even without a provider.
            // Any selection change made by the assignments below raises SelectionChanged, which
            // writes the value back to the provider.
            if (this.DataViewModel == null || this.DataViewModel.FilterPropertyProvider == null)
            {
                return;
            }
            this.employeesSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.EmployeesFilter;
            this.cmbPayFrequency.SelectedValue = this.DataViewModel.FilterPropertyProvider.FrequencyType;
			this.cmbProcessedStatus.SelectedValue = this.DataViewModel.FilterPropertyProvider.Status;
		}

		#endregion

		#region Event handlers

		private void cmbProcessedStatus_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			ProcessedStatus status = cmbProcessedStatus.SelectedValue;
			if (this.DataViewModel == null || this.DataViewModel.FilterPropertyProvider == null)
				return;
			// Store the value first, then ask the view model to rebuild its data parameters so
			// they reflect the new status.
			this.DataViewModel.FilterPropertyProvider.Status = status;
			this.DataViewModel.GetDataParameters();
		}

		private void cmbPayFrequency_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			PayFrequency payFrequency = cmbPayFrequency.SelectedValue;
			if (this.DataViewModel == null || this.DataViewModel.FilterPropertyProvider == null)
				return;
			this.DataViewModel.FilterPropertyProvider.FrequencyType = payFrequency;
			this.DataViewModel.GetDataParameters();
		}

		private void employeesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs e)
		{
            if (this.DataViewModel == null || this.DataViewModel.FilterPropertyProvider == null)
                return;

            this.DataViewModel.FilterPropertyProvider.EmployeesFilter = e.EntitySelection.SelectedEntityIds;
            this.DataViewModel.GetDataParameters();
		}	

		private void employeesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			if (this.DataViewModel == null || this.DataViewModel.FilterPropertyProvider == null)
				return;

			// Reloads the preselection from the provider before browsing, so the picker opens with
			// the employees the provider currently holds.
			this.employeesSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.EmployeesFilter;
		}

		private void OnFiltersViewLoaded(object sender, System.Windows.RoutedEventArgs e)
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Reset the filers to the default parameters
		/// </summary>
		public override void OnFiltersReset()
		{
            employeesSelControl.ResetControl();

			// When these assignments actually change the selection, they raise SelectionChanged,
			// so with a view model present the defaults are also written to the provider.
			this.cmbPayFrequency.SelectedValue = PayFrequency.All;
			this.cmbProcessedStatus.SelectedValue = ProcessedStatus.Both;

            // Without a view model, the first item of each combo is selected, in the order its
            // list builds them.
            if (DataViewModel == null)
            {
                cmbPayFrequency.SelectedIndex = 0;
                cmbProcessedStatus.SelectedIndex = 0;
            }
		}

		#endregion

      #region Functions

		public override bool HasFilters
		{
            // Reports the provider's own HasFilters, and is false whenever the view model or
            // provider is missing.
            get { return ((this.DataViewModel != null && this.DataViewModel.FilterPropertyProvider != null) ? this.DataViewModel.FilterPropertyProvider.HasFilters : false); }
		}

		#endregion
	}
}
