/*
 * Links the employment details ribbon filter to its data view model. An employee selector and a
 * terminated-only checkbox are first filled from the model's filter properties, and after that
 * each user change is written back to them. This setup runs only when a model is given. The
 * parameterless constructor passes null, which leaves both controls unwired. Reset clears both
 * controls.
 */
using System;
using System.Windows;
using System.Linq;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
	/// <summary>
	/// Interaction logic for EmploymentDetailsFilterRibbonView.xaml
	/// </summary>
	public partial class EmploymentDetailsFilterRibbonView : ReportPrimaryFiltersView
	{
		/// <summary>
		/// Holds the model given to the constructor. It can be null, in which case no control
		/// events are subscribed.
		/// </summary>
		private EmploymentDetailsDataViewModel _empDetailsDVM;
				
		public EmploymentDetailsFilterRibbonView()
		    : this(null)
		{
			
		}
		
		public EmploymentDetailsFilterRibbonView(EmploymentDetailsDataViewModel dataViewModel)
		    : base(dataViewModel)
		{
		    InitializeComponent();
		    _empDetailsDVM = dataViewModel;

            // Without a model, neither the filling nor the event subscriptions happen, so the
            // handlers below never run against a null model.
            if (_empDetailsDVM != null)
            {
                InitialiseFilterItems();
            }
		}

        void InitialiseFilterItems()
        {
            var employeeIds = _empDetailsDVM.FilterProperties.EmployeeIds;
            // Only a non-empty list is pushed to the selector; a null or empty list leaves the
            // selector's own preselection as it is.
            if (employeeIds != null && employeeIds.Count() > 0)
            {
                sflEmployees.PreSelectedIds = employeeIds;
            }
            sflEmployees.EntitySelectionBrowseButtonClicked += sflEmployees_EntitySelectionBrowseButtonClicked;
            sflEmployees.EntitySelectionChanged += sflEmployees_EntitySelectionChanged;

            // The initial value is set before Checked and Unchecked are subscribed, so loading it
            // does not write straight back to the model.
            chkTerminatedOnly.IsChecked = _empDetailsDVM.FilterProperties.TerminatedOnly;
            chkTerminatedOnly.Checked += chkTerminatedOnly_Changed;
            chkTerminatedOnly.Unchecked += chkTerminatedOnly_Changed;
        }

        void sflEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (_empDetailsDVM != null)
            {
                // Before the browse dialog opens, the preselection is refreshed from the model so
                // it shows the latest stored employees.
                sflEmployees.PreSelectedIds = _empDetailsDVM.FilterProperties.EmployeeIds;
            }
        }

        void sflEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (_empDetailsDVM == null)
                return;

            _empDetailsDVM.FilterProperties.EmployeeIds = args.EntitySelection.SelectedEntityIds;
        }

        void chkTerminatedOnly_Changed(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) check state is stored as false.
            _empDetailsDVM.FilterProperties.TerminatedOnly = chkTerminatedOnly.IsChecked.HasValue ? chkTerminatedOnly.IsChecked.Value : false;
        }

        public override void OnFiltersReset()
        {
            sflEmployees.ResetControl();
            // When the handlers are wired and the box was checked, this raises Unchecked, which
            // writes false to the model.
            chkTerminatedOnly.IsChecked = false;
        }
    }
}
