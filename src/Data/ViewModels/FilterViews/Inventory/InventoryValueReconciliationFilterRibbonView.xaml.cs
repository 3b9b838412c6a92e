/*
 * Keeps the account selection control of the inventory value reconciliation ribbon in step with
 * the AccountFilters value in the view model's filter property provider. Selection changes are
 * written to the provider, while a browse click or a filter reset copies the provider's value back
 * into the control's pre-selected ids.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for InventoryValueReconciliationFilterRibbonView.xaml
    /// </summary>
    public partial class InventoryValueReconciliationFilterRibbonView : ReportPrimaryFiltersView
    {
        public InventoryValueReconciliationDataViewModel DataViewModel
        {
            get
            {
                return (base.DataViewModel as InventoryValueReconciliationDataViewModel);
            }
        }

        /// <summary>
        /// Chains with null, so only the XAML is built and no filter wiring happens.
        /// </summary>
        public InventoryValueReconciliationFilterRibbonView()
            : this(null)
        { }

        public InventoryValueReconciliationFilterRibbonView(InventoryValueReconciliationDataViewModel inventoryValueReconciliationDataViewModel)
            : base(inventoryValueReconciliationDataViewModel)
        {
            InitializeComponent();
            // Skips wiring when the view model is absent or of another type, because
            // InitialiseFilterItems dereferences DataViewModel.
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        private void InitialiseFilterItems()
        {
            acctsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AccountFilters;
            acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
            acctsSelControl.EntitySelectionChanged += acctsSelControl_EntitySelectionChanged;
        }

        public override void OnFiltersReset()
        {
            acctsSelControl.ResetControl();
            acctsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AccountFilters;
        }

        #region Event Handlers

        private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Stores the chosen ids, which the browse handler and a reset later read back.
            DataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Re-seeds the control before browsing so the dialog opens on the last stored
            // selection.
            acctsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AccountFilters;
        }

        #endregion

    }
}
