/*
 * Binds the primary price-analysis filters to a PriceAnalysisDataViewModel: an item-selection
 * control, an include-zero-price check box and a pair of cost-basis radios. Control values are
 * first copied from the view model while _notTriggerEvent is set. The change handlers then write
 * user edits back to FilterPropertyProvider, or, for cost basis, to the
 * PriceAnalysisDataViewProperties held in BaseDataViewProperties. OnFiltersReset repeats the copy,
 * and the item-control handlers keep the control's selection and the view model's ItemsFilters in
 * step.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for PriceAnalysisFilterRibbonView.xaml
    /// </summary>
    public partial class PriceAnalysisFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// This flag is set while code, not the user, changes controls. The include-zero and
        /// cost-basis handlers return early while it is true, so those changes are not written back
        /// to the view model.
        /// </summary>
        private bool _notTriggerEvent = false;

        #region Properties
        /// <summary>
        /// A typed view of the base DataViewModel. It is null when none was passed or when it is
        /// another type, which is why most reads below check it.
        /// </summary>
        public PriceAnalysisDataViewModel DataViewModel
        {
            get { return base.DataViewModel as PriceAnalysisDataViewModel; }
        }
        #endregion

        #region Constructors and Initialisation
        /// <summary>
        /// Chains to the main constructor with null; InitialiseFilterItems then skips the
        /// view model reads while DataViewModel is null.
        /// </summary>
        public PriceAnalysisFilterRibbonView() : this(null)
        {
        }

        public PriceAnalysisFilterRibbonView(PriceAnalysisDataViewModel priceAnalysisDataViewModel)
            : base(priceAnalysisDataViewModel)
        {
            InitializeComponent();
            InitialiseFilterItems();
        }

        /// <summary>
        /// Copies view-model values into the controls before any handler is attached, then attaches
        /// the handlers, so the initial values are not written back.
        /// </summary>
        private void InitialiseFilterItems()
        {
            _notTriggerEvent = true;

            if (DataViewModel != null)
            {
                //Bind Item Control
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;

                // Bnd Include zero Checkbox
                chkIncludeZero.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroPrice;
            }

            //Bind 
            if ((DataViewModel != null) && (DataViewModel.BaseDataViewProperties != null) &&
                (DataViewModel.BaseDataViewProperties is PriceAnalysisDataViewProperties))
            {
                // Any cost basis other than AverageCost selects the last-price radio. Both radios
                // are set explicitly so exactly one is checked.
                if ((DataViewModel.BaseDataViewProperties as PriceAnalysisDataViewProperties).CostBasis == PriceCostBasis.AverageCost)
                {
                    rdCostBasicAvrCost.IsChecked = true;
                    rdCostBasicLastPrice.IsChecked = false;
                }
                else
                {
                    rdCostBasicAvrCost.IsChecked = false;
                    rdCostBasicLastPrice.IsChecked = true;
                }
            }

            _notTriggerEvent = false;

            //Event Handler
            chkIncludeZero.Checked += chkIncludeZero_Changed;
            chkIncludeZero.Unchecked += chkIncludeZero_Changed;
            rdCostBasicAvrCost.Checked += rdCostBasicAvrCost_Checked;
            rdCostBasicLastPrice.Checked += rdCostBasicLastPrice_Checked;
            if (DataViewModel != null)
            {
                // Passes the "OnlySoldItems" name to the view model and gives the resulting
                // parameters to the item control; this is skipped when there is no view model.
                itemsSelControl.FilterParameters = DataViewModel.GetItemSelectionFilterParam("OnlySoldItems");
            }
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// The handlers are already attached at this point, so the flag is what keeps the reloaded
        /// include-zero and cost-basis values from being written straight back.
        /// </summary>
        public override void OnFiltersReset()
        {
            _notTriggerEvent = true;

            // Bnd Include zero Checkbox
            chkIncludeZero.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroPrice;

            //Bind 
            if ((DataViewModel != null) && (DataViewModel.BaseDataViewProperties != null) &&
                (DataViewModel.BaseDataViewProperties is PriceAnalysisDataViewProperties))
            {
                if ((DataViewModel.BaseDataViewProperties as PriceAnalysisDataViewProperties).CostBasis == PriceCostBasis.AverageCost)
                {
                    rdCostBasicAvrCost.IsChecked = true;
                }
                else
                {
                    rdCostBasicLastPrice.IsChecked = true;
                }
            }

            // The flag is cleared before ResetControl. PreSelectedIds is reassigned afterwards so
            // the cleared item control shows the view model's ItemsFilters again.
            _notTriggerEvent = false;
            //Reset Item Control
            itemsSelControl.ResetControl();
            //Bind Item Control
            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
        }
        #endregion

        #region Component Event Handler
        private void chkIncludeZero_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            // An indeterminate (null) check state is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroPrice = chkIncludeZero.IsChecked.HasValue ? chkIncludeZero.IsChecked.Value : false;
        }

        /// <summary>
        /// Update the viewmodel if an entity selection event occurs
        /// </summary>
        private void itemsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            // Copies the control's selected ids into ItemsFilters when there is a view model.
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.ItemsFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        /// <summary>
        /// Update the UI. Use the viewmodel's SelectedEntityIds to populate the 
        /// entitySelectionControl. Called after the EntitySelectionBrowseButtonClicked
        /// has been triggered
        /// </summary>       
        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                // Refreshes the control from ItemsFilters after a browse click, so it shows the
                // ids the view model holds.
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
            }
        }

        /// <summary>
        /// Unchecks the other radio by hand, then records AverageCost. Setting IsChecked to false
        /// raises Unchecked, not Checked, so the partner handler does not run. The value is stored
        /// only when BaseDataViewProperties is a PriceAnalysisDataViewProperties.
        /// </summary>
        private void rdCostBasicAvrCost_Checked(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            rdCostBasicLastPrice.IsChecked = false;
            if ((DataViewModel != null) && (DataViewModel.BaseDataViewProperties != null) &&
                (DataViewModel.BaseDataViewProperties is PriceAnalysisDataViewProperties))
            {
                (DataViewModel.BaseDataViewProperties as PriceAnalysisDataViewProperties).CostBasis = PriceCostBasis.AverageCost;
            }
        }

        /// <summary>
        /// Mirror of the average-cost handler, recording LastPrice instead.
        /// </summary>
        private void rdCostBasicLastPrice_Checked(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            rdCostBasicAvrCost.IsChecked = false;
            if ((DataViewModel != null) && (DataViewModel.BaseDataViewProperties != null) &&
                (DataViewModel.BaseDataViewProperties is PriceAnalysisDataViewProperties))
            {
                (DataViewModel.BaseDataViewProperties as PriceAnalysisDataViewProperties).CostBasis = PriceCostBasis.LastPrice;
            }
        }
        #endregion
    }
}
