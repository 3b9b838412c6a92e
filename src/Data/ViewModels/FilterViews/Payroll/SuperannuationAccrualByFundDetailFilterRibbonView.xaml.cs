using System;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for SuperannuationAccrualByFundDetailFilterRibbonView.xaml
    /// </summary>
    public partial class SuperannuationAccrualByFundDetailFilterRibbonView : IRibbonControl, IFilterAndReset
    {
        private readonly SuperannuationAccrualByFundDetailDataViewModel _dataViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SuperannuationAccrualByFundDetailFilterRibbonView"/> class.
        /// </summary>
        /// <param name="dataViewModel">The data view model.</param>
        public SuperannuationAccrualByFundDetailFilterRibbonView(SuperannuationAccrualByFundDetailDataViewModel dataViewModel)
        {
            // A null view model is rejected before InitializeComponent, so no controls are built
            // and no handlers are wired for an unusable view.
            if (dataViewModel == null)
            {
                throw new ArgumentNullException("dataViewModel");
            }

            InitializeComponent();

            _dataViewModel = dataViewModel;
            // The pre-selection must be set before the handlers are attached, so the control opens
            // showing the funds already stored in the filter properties.
            SuperFundsSelectionInit();
            selectSuperFunds.EntitySelectionChanged += SuperFundsEntitySelectionChanged;
            selectSuperFunds.EntitySelectionBrowseButtonClicked += SuperFundsEntitySelectionBrowseButtonClicked;
        }

        private void SuperFundsEntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // The pre-selection is refreshed on every browse click, so the picker reflects the
            // latest stored funds even if they changed after construction.
            SuperFundsSelectionInit();
        }

        private void SuperFundsSelectionInit()
        {
            selectSuperFunds.PreSelectedIds = _dataViewModel.FilterProperties.SuperannuationFunds;
        }

        private void SuperFundsEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Superannuation Funds filter
            _dataViewModel.FilterProperties.SuperannuationFunds = args.EntitySelection.SelectedEntityIds;
        }

        #region IFilterAndReset Members

        /// <summary>
        /// Gets a value indicating whether this instance has filters.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has filters; otherwise, <c>false</c>.
        /// </value>
        public bool HasFilters
        {
            // A null fund list means no fund filter. An empty, non-null list still counts as a
            // filter.
            get { return _dataViewModel.FilterProperties.SuperannuationFunds != null; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// Called when [filters reset].
        /// </summary>
        public void OnFiltersReset()
        {
            // Only the control is reset here. The stored fund list stays until the next selection
            // change overwrites it.
            selectSuperFunds.ResetControl();
        }

        /// <summary>
        /// Resets the filters.
        /// </summary>
        /// <returns></returns>
        public bool ResetFilters()
        {
            return true;
        }

        #endregion IFilterAndReset Members
    }
}
