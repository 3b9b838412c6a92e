/*
 * Keeps an activity selection control and an include-zero-balance check box in step with the
 * filter properties of an activity sales data view model. The constructor builds the XAML
 * controls, copies the stored filter values into them and only then attaches handlers, so later
 * user changes flow back into FilterPropertyProvider. A browse click re-reads the stored activity
 * ids into the picker, and a filter reset clears the picker and re-reads the zero-balance flag
 * from the provider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Reports.Enumerations;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.SaleDataViewModels;
using VALNEVIK.Huxley.Utilities.Reporting.Application.Helper;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.ReportParameterHandlers;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    /// <summary>
    /// Interaction logic for ActivityAnalyseSalesBaseFilterRibbonView.xaml
    /// </summary>
    public partial class ActivityAnalyseSalesBaseFilterRibbonView
    {
        /// <summary>
        /// Passing null leaves DataViewModel null, so initialisation skips loading stored values
        /// but still attaches every handler.
        /// </summary>
        public ActivityAnalyseSalesBaseFilterRibbonView() : this(null)
        {
        }

        public ActivityAnalyseSalesBaseFilterRibbonView(IActivityAnalyseSalesDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            // Must run before InitialiseFilterActivitys, because the controls it uses are created
            // here.
            InitializeComponent();
            InitialiseFilterActivitys();
        }

        public IActivityAnalyseSalesDataViewModel DataViewModel
        {
            // The as-cast yields null when the base view model is null or of another type, which
            // is why the handlers check it.
            get { return base.DataViewModel as IActivityAnalyseSalesDataViewModel; }
        }

        private void InitialiseFilterActivitys()
        {
            if (DataViewModel != null)
            {
                // Values are loaded before the handlers below are attached, so setting IsChecked
                // here does not echo a change back into the provider.
                activitiesSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ActivityFilters;
                chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            }

            activitiesSelControl.EntitySelectionBrowseButtonClicked += activitiesSelControl_EntitySelectionBrowseButtonClicked;
            activitiesSelControl.EntitySelectionChanged += activitiesSelControl_EntitySelectionChanged;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
        }

        private void activitiesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.ActivityFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void activitiesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                // Refreshes the pre-selection so the browse picker opens showing the currently
                // stored ids.
                activitiesSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ActivityFilters;
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; an indeterminate (null) state is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroBalance =
                chkIncludeZeroBal.IsChecked.HasValue ? chkIncludeZeroBal.IsChecked.Value : false;
        }

        public override void OnFiltersReset()
        {
            activitiesSelControl.ResetControl();
            // If this changes the check state, Checked or Unchecked fires and writes the same
            // value back to the provider.
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;

        }
    }
}
