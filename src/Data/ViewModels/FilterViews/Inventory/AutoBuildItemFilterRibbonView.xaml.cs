/*
 * Provides a ribbon filter that limits the auto-build item report to chosen items. When a view
 * model is present, the constructor restricts the selection control using the
 * "OnlyInventoriedItems" parameter and preloads it with the provider's AutoBuildItemFilters ids.
 * It also attaches handlers that store each new selection back into the provider. Browsing and
 * resetting both reload the preselection from the provider.
 */
using System;
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.Items;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public partial class AutoBuildItemFilterRibbonView
    {
        public AutoBuildItemFilterRibbonView()
            : this(null)
        {
        }

        public AutoBuildItemFilterRibbonView(AutoBuildItemDataViewModel autoBuildItemDataViewModel)
            : base(autoBuildItemDataViewModel)
        {
            InitializeComponent();
            // Without a view model, no handlers are attached and the selection control keeps its
            // default filter parameters.
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        public new AutoBuildItemDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as AutoBuildItemDataViewModel;
            }
        }

        #region override
        public override void OnFiltersReset()
        {
            itemsSelControl.ResetControl();
            // After the control is reset, the stored ids are applied again, so a reset shows the
            // provider's current item filter rather than an empty selection.
            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AutoBuildItemFilters;
        }
        #endregion

        #region private
        private void InitialiseFilterItems()
        {
            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AutoBuildItemFilters;
            InitialiseItemSelectionControl();
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
        }

        private void InitialiseItemSelectionControl()
        {
            var itemSelFilters = new RFDataParameterCollection();
            // The parameter value is an object array holding ItemType.Input_And_Output, which is
            // passed to the selection control as its item filter.
            itemSelFilters.Add("OnlyInventoriedItems", new object[] { ItemType.Input_And_Output });
            itemsSelControl.FilterParameters = itemSelFilters;
        }
        #endregion

        #region selection events
        private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                // Each change replaces the provider's whole id list with the control's current
                // selection.
                DataViewModel.FilterPropertyProvider.AutoBuildItemFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AutoBuildItemFilters;
        }
        #endregion
    }
}
