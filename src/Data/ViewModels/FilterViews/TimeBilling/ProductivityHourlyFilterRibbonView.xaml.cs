/*
 * Ribbon filter view for the hourly productivity report, with an employee selector and a
 * slip-status combo box. Employee selections are stored in the view model's filter properties,
 * which are read through an IActivityLogFilterProperties cast. The slip status is loaded from the
 * SLIPSTATUS report parameter once the view has loaded. OnFiltersReset returns to Completed with
 * no employees, and HasFilters reports any departure from that state.
 */
using System.Linq;
using System.Windows;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	public partial class ProductivityHourlyFilterRibbonView : ReportPrimaryFiltersView, IRibbonControl
	{
		#region Constructor(s)

		/// <summary>
		/// Passes a null view model and does not build the XAML content, which only the other
		/// constructor does.
		/// </summary>
		public ProductivityHourlyFilterRibbonView()
			: base(null)
		{
		}

		public ProductivityHourlyFilterRibbonView(IReportDataViewModel productivityDataViewModel)
			: base(productivityDataViewModel)
		{
			// Required to initialise variables
			InitializeComponent();
			InitialiseFilterItems();

			// Handling the Loaded event because this View **ISN'T** part of the Visual Tree at the time the View instance is created.
			Loaded += OnFiltersViewLoaded;
		}

		#endregion

		#region Properties

		public new ProductivityHourlyDetailDataViewModel DataViewModel
		{
			get { return base.DataViewModel as ProductivityHourlyDetailDataViewModel; }
		}

		public IActivityLogFilterProperties FilterProperties
		{
			// Null when the report's filter properties do not implement
			// IActivityLogFilterProperties.
			get { return base.DataViewModel.ReportFilterProperties as IActivityLogFilterProperties; }
		}

		public IReportDataViewProperties DataViewProperties
		{
			get { return base.DataViewModel.ReportDataViewProperties; }
		}

		public SlipStatus SelectedSlipStatus
		{
			get { return cmbSlipStatus.SelectedValue; }
		}

		#endregion

		#region Initialisation methods

		private void InitialiseFilterItems()
		{
			// The preselection is copied only when filter properties exist, but the handlers are
			// attached either way.
			if (base.DataViewModel != null && FilterProperties != null)
			{
				employeeSelControl.PreSelectedIds = FilterProperties.EmployeeSuppliersFilters;
			}
            employeeSelControl.EntitySelectionBrowseButtonClicked += employeeSelControl_EntitySelectionBrowseButtonClicked;
            employeeSelControl.EntitySelectionChanged += employeeSelControl_EntitySelectionChanged;
		}

        private void employeeSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            if (DataViewModel == null || FilterProperties == null)
                return;

            employeeSelControl.PreSelectedIds = FilterProperties.EmployeeSuppliersFilters;
        }

        private void employeeSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel == null || FilterProperties == null)
                return;

            // Only the filter properties are updated here, and no data parameters are requested.
            FilterProperties.EmployeeSuppliersFilters = args.EntitySelection.SelectedEntityIds;
        }
        
        #endregion
        
		#region Event handlers

		private void OnFiltersViewLoaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if (DataViewModel != null)
			{
				// Selects the item matching the stored SLIPSTATUS parameter. If no item matches,
				// the getter falls back to Completed.
				cmbSlipStatus.SelectedValue = DataViewModel.GetReportParameter<SlipStatus>("SLIPSTATUS");
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Reset the filers to the default parameters
		/// </summary>
		public override void OnFiltersReset()
		{
            employeeSelControl.ResetControl();
			cmbSlipStatus.SelectedValue = SlipStatus.Completed;

			// Backup code if parameters are not yet present
			if (DataViewModel == null || DataViewProperties != null)
			{
				cmbSlipStatus.SelectedIndex = 0;
			}
		}

		#endregion

		#region Functions

		public override bool HasFilters
		{
			get
			{
				// Any status other than Completed counts as a filter, for example InProgress or
				// Both, before employees are checked.
				if (cmbSlipStatus.SelectedValue != SlipStatus.Completed) return true;

				// Otherwise the result is true only when at least one employee id is selected.
				return (FilterProperties != null && FilterProperties.EmployeeSuppliersFilters != null && FilterProperties.EmployeeSuppliersFilters.Count() > 0);
			}
		}

		#endregion
	}
}
