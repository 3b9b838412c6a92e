/*
 * Ties the employee selection control on this ribbon filter view to the employee ids kept in the
 * report view model's filter properties. The constructor preselects the stored ids and then
 * subscribes two handlers. A browse click reloads the stored ids into the control, and a selection
 * change writes the new ids back, so the control reads from and writes to the same list. A reset
 * only calls the control's own ResetControl and writes nothing to the filter properties here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    public partial class EmployeeRegisterFilterRibbonView
    {
		/// <summary>
		/// Casts the base DataViewModel on each read. It is null when no view model was passed or
		/// when it is of another type, which is what the check in InitialiseFilterView tests.
		/// </summary>
		private EmployeeRegisterDataViewModel EmployeeRegisterDataViewModel
		{
			get { return DataViewModel as EmployeeRegisterDataViewModel; }
		}
        
        #region Constructor

        /// <summary>
        /// Initiates a new instance of EmployeeRegisterFilterRibbonView
        /// </summary>
        public EmployeeRegisterFilterRibbonView():this(null)
        {
        }

        #region Constructor

        public EmployeeRegisterFilterRibbonView(EmployeeRegisterDataViewModel dataViewModel)
            : base(dataViewModel)
        {
            InitializeComponent();
            // Called with a null view model through the parameterless constructor, this step
            // skips the preselection.
            InitialiseFilterView();
        }
        #endregion

        #endregion

        public override void OnFiltersReset()
        {
           sflEmployees.ResetControl();
        }

		private void InitialiseFilterView()
		{
			if (EmployeeRegisterDataViewModel != null)
				sflEmployees.PreSelectedIds = EmployeeRegisterDataViewModel.FilterProperties.EmployeeIds;
			// Both handlers are subscribed whether or not a view model is present.
			sflEmployees.EntitySelectionBrowseButtonClicked += OnEmployeesEntitySelectionBrowseButtonClicked;
			sflEmployees.EntitySelectionChanged += OnEmployeesEntitySelectionChanged;
		}

		private void OnEmployeesEntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			// The preselection is refreshed at browse time, so the ids written by the
			// selection-changed handler show up again in the control.
			sflEmployees.PreSelectedIds = EmployeeRegisterDataViewModel.FilterProperties.EmployeeIds;
		}

		private void OnEmployeesEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			EmployeeRegisterDataViewModel.FilterProperties.EmployeeIds = args.EntitySelection.SelectedEntityIds;
		}

	}
}
