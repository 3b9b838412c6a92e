/*
 * Ribbon filter that binds an item selection control to the ItemsFilters of an items-register
 * summary view model. Setup resets the control, pre-selects the stored ids and limits the items
 * that can be chosen with a filter parameter. Only then does it attach the handlers. Afterwards
 * selection changes write ids into ItemsFilters, and each browse click reloads them as the
 * pre-selection.
 */
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public partial class ItemsFilterRibbonView : ReportPrimaryFiltersView
    {
        public ItemsFilterRibbonView() : this(null)
        {
        }

        public ItemsFilterRibbonView(IItemsRegisterSummaryDataViewModel itemsRegisterSummaryViewModel) :
            base(itemsRegisterSummaryViewModel)
        {
            InitializeComponent();
            // Skipped when no matching view model is attached, because setup reads
            // FilterPropertyProvider.
            if (DataViewModel != null)
                InitialiseFilterItems();
        }

        /// <summary>
        /// Null when the base holds no items-register view model, as with the parameterless
        /// constructor; initialising is then skipped.
        /// </summary>
        public IItemsRegisterSummaryDataViewModel DataViewModel => base.DataViewModel as IItemsRegisterSummaryDataViewModel;

        private void InitialiseFilterItems()
        {
            itemsSelControl.ResetControl();
            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;

            InitialiseItemSelectionControl();

            // Attached last, so none of the setup steps above reaches these handlers.
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
        }

        private void InitialiseItemSelectionControl()
        {
            // The two item types are combined with a bitwise OR into one flags value and passed in
            // an object array under the OnlyInventoriedItems key.
            RFDataParameterCollection reportControlParams = new RFDataParameterCollection
            {
                {"OnlyInventoriedItems", new object[] { ItemType.MemberInventoryItem | ItemType.SubTotalItem }}
            };
            itemsSelControl.FilterParameters = reportControlParams;
        }

        private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel == null)
                return;
            DataViewModel.FilterPropertyProvider.ItemsFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel == null)
                return;
            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
        }

        public override void OnFiltersReset()
        {
            // Resets only the control; nothing here writes ItemsFilters.
            itemsSelControl.ResetControl();
        }
    }
}
