/*
 * Binds an activity selection control, an include-zero-balance check box and an analyse-mode combo
 * box to a multi-period activity sales data view model. The first two write into
 * FilterPropertyProvider, while the analyse mode lives in CustomFilterPropertyProvider. The
 * constructor creates the controls, loads the stored values and then subscribes the handlers, so
 * loading does not trigger write-backs. A filter reset clears the activity picker and re-reads the
 * zero-balance flag and analyse mode from the view model.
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
    /// Interaction logic for ActivityAnalyseSalesMultiPeriodFilterRibbonView.xaml
    /// </summary>
    public partial class ActivityAnalyseSalesMultiPeriodFilterRibbonView
    {
        public ActivityAnalyseSalesMultiPeriodFilterRibbonView() : this(null)
        {
        }

        /// <summary>
        /// The parameter type is the single-period interface, while DataViewModel below casts to
        /// the multi-period one.
        /// </summary>
        public ActivityAnalyseSalesMultiPeriodFilterRibbonView(IActivityAnalyseSalesDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            InitializeComponent();
            InitialiseFilterActivitys();
        }

        public IActivityAnalyseSalesMultiPeriodDataViewModel DataViewModel
        {
            // Null when the supplied view model does not implement the multi-period interface, in
            // which case every guarded step is skipped.
            get { return base.DataViewModel as IActivityAnalyseSalesMultiPeriodDataViewModel; }
        }

        private void InitialiseFilterActivitys()
        {
            if (DataViewModel != null)
            {
                activitiesSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ActivityFilters;
                chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
                // Set before the SelectionChanged handler is attached, so loading the stored mode
                // does not write it straight back.
                cmbAnalyseModeFilter.SelectedValue = DataViewModel.CustomFilterPropertyProvider.AnalyseMode;
            }

            activitiesSelControl.EntitySelectionBrowseButtonClicked += activitiesSelControl_EntitySelectionBrowseButtonClicked;
            activitiesSelControl.EntitySelectionChanged += activitiesSelControl_EntitySelectionChanged;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
            cmbAnalyseModeFilter.SelectionChanged += cmbAnalyseModeFilter_SelectionChanged;
        }

        private void cmbAnalyseModeFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataViewModel != null)
            {
                // Each user change in the combo box is copied into the custom filter properties as
                // it happens.
                DataViewModel.CustomFilterPropertyProvider.AnalyseMode = cmbAnalyseModeFilter.SelectedValue.Value;
            }
        }

        private void activitiesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                // The selected ids are handed to the provider as the event supplies them.
                DataViewModel.FilterPropertyProvider.ActivityFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void activitiesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                // Re-seeds the picker with the stored ids so a browse starts from the current
                // filter.
                activitiesSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ActivityFilters;
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            // A null IsChecked (indeterminate state) is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroBalance =
                chkIncludeZeroBal.IsChecked.HasValue ? chkIncludeZeroBal.IsChecked.Value : false;
        }

        public override void OnFiltersReset()
        {
            // Clears the picker first, then the following two lines restore the check box and
            // combo from the stored values, each firing its handler if the shown value changes.
            activitiesSelControl.ResetControl();
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            cmbAnalyseModeFilter.SelectedValue = DataViewModel.CustomFilterPropertyProvider.AnalyseMode;
        }
    }
}
