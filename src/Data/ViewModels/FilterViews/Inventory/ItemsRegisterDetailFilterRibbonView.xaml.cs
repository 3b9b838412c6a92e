/*
 * Binds the items selection control of the items register detail ribbon to the ItemsFilters value
 * in the view model's filter property provider. When a view model is supplied, the control is
 * cleared, seeded from the provider, told whether to show inactive items from the
 * SHOWINACTIVEITEMS report parameter and narrowed to inventory items before its events are hooked.
 * Selection changes flow back to the provider, and each browse click re-seeds the control from it.
 */
using System;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public partial class ItemsRegisterDetailFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Constructors
        public ItemsRegisterDetailFilterRibbonView()
            : this(null)
        { }

        public ItemsRegisterDetailFilterRibbonView(IItemsRegisterDetailDataViewModel itemsRegisterDetailViewModel) : base(itemsRegisterDetailViewModel)
        {
            InitializeComponent();
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }
        #endregion

        #region Properties

        public IItemsRegisterDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel as IItemsRegisterDetailDataViewModel; }
        }
        #endregion

        #region Methods

        #region Private Methods
        private void InitialiseFilterItems()
        {
            itemsSelControl.ResetControl();
            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
            // The report parameter's value decides whether inactive items are listed in the
            // control.
            itemsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVEITEMS", true));
            InitialiseItemSelectionControl();
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
        }

        private void InitialiseItemSelectionControl()
        {
            // Passes ItemType.Inventory under the OnlyInventoriedItems key as the control's filter
            // parameters.
            var filterParameters = new RFDataParameterCollection();
            filterParameters.Add("OnlyInventoriedItems", new object[] { ItemType.Inventory });
            itemsSelControl.FilterParameters = filterParameters;
            
        }

        #region Event Handlers

        private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Only stores the selection when a view model of this interface type is present.
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.ItemsFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
               
            }
        }

        #endregion

        /// <summary>
        /// Only clears the control; unlike the initial setup it does not re-seed the pre-selection
        /// from the provider.
        /// </summary>
        public override void OnFiltersReset()
        {
            itemsSelControl.ResetControl();
        }
        #endregion

        #endregion
    }
}
