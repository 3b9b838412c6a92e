/*
 * Links the item sales-analysis filter ribbon to the FilterPropertyProvider of an
 * IItemAnalyseSalesDataViewModel. The item selection and zero-balance checkbox are first filled
 * from the provider, then handlers are attached so user changes flow back into it. The browse
 * button re-seeds the item preselection, and OnFiltersReset resets the item control and re-reads
 * the checkbox value.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    /// <summary>
    /// Interaction logic for ItemAnalyseSalesBaseFilterRibbonView.xaml
    /// </summary>
    public partial class ItemAnalyseSalesBaseFilterRibbonView
    {
        /// <summary>
        /// Passes a null view model, so InitialiseFilterItems leaves the controls at their defaults.
        /// </summary>
        public ItemAnalyseSalesBaseFilterRibbonView() : this(null) {}

        public ItemAnalyseSalesBaseFilterRibbonView(IItemAnalyseSalesDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            // Must precede InitialiseFilterItems, which uses the controls created from the XAML.
            InitializeComponent();
            InitialiseFilterItems();
        }

        public IItemAnalyseSalesDataViewModel DataViewModel
        {
            // Hides the base property with a typed view; it is null if the base view model is
            // absent or of another type, which the item-control handlers check before use.
            get { return base.DataViewModel as IItemAnalyseSalesDataViewModel; }
        }

        private void InitialiseFilterItems()
        {
            if (DataViewModel != null)
            {
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemFilters;
                chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            }

            // Subscribed after the initial values are loaded, so filling the controls does not
            // echo back into the provider.
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
        }

        private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.ItemFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemFilters;
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            DataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.HasValue
                ? chkIncludeZeroBal.IsChecked.Value
                : false;
        }

        public override void OnFiltersReset()
        {
            itemsSelControl.ResetControl();
            // If the provider value differs from the current state, setting IsChecked raises
            // Checked or Unchecked, and chkIncludeZeroBal_Changed writes the same value back.
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
        }
    }
}
