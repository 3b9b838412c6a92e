/*
 * Binds the item, zero-balance and analyse-mode controls of a multi-period purchase analysis
 * filter ribbon to the FilterPropertyProvider of its view model. The constructor builds the
 * controls. It then copies the provider's current values into them and subscribes handlers that
 * write each later change back to the provider. Most handlers skip their work when no typed view
 * model is present, as with the parameterless constructor. OnFiltersReset pushes the provider's
 * values back into the controls after a reset.
 */
#region Referneces
using System;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    public partial class ItemAnalysePurchasesMultiPeriodFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ItemAnalysePurchasesMultiPeriodFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// Parameter based constructor that initialises the view and it's view model
        /// </summary>
        /// <param name="purchaseViewModel"></param>
        public ItemAnalysePurchasesMultiPeriodFilterRibbonView(IItemAnalysePurchasesMultiPeriodDataViewModel purchaseViewModel)
            : base(purchaseViewModel)
        {
            InitializeComponent();
            // This must run after InitializeComponent, since it touches the named controls that
            // the XAML creates.
            InitialiseFilterItems();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Typed accessor for the data view model
        /// </summary>
        public IItemAnalysePurchasesMultiPeriodDataViewModel DataViewModel
        {
            // This is null when the base holds no view model or one of another type, which most
            // handlers test before using it.
            get { return base.DataViewModel as IItemAnalysePurchasesMultiPeriodDataViewModel; }
        }

        #endregion

        #region Private Methods

        private void InitialiseFilterItems()
        {
            if (DataViewModel != null)
            {
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemFilters;
                chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
                // Values are loaded before the handlers below are attached, so setting them here
                // does not echo back into the provider.
                cmbAnalyseModeFilter.SelectedValue = DataViewModel.FilterPropertyProvider.AnalyseMode;
            }

            //register to the events
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
            cmbAnalyseModeFilter.SelectionChanged += cmbItemAnalysePurchaseModeFilter_SelectionChanged;
        }

        private void cmbItemAnalysePurchaseModeFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection with no value is ignored, so the provider keeps its last mode.
            if (DataViewModel != null && cmbAnalyseModeFilter.SelectedValue.HasValue)
            {
                DataViewModel.FilterPropertyProvider.AnalyseMode = cmbAnalyseModeFilter.SelectedValue.Value;
            }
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
                // Refreshes the control's preselection from the provider so browsing starts from
                // the item filters it currently holds.
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemFilters;
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            // An unchecked or null IsChecked counts as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked == true;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Things to do OnFilterReset
        /// Reset the contorls look and feel
        /// </summary>
        public override void OnFiltersReset()
        {
            // The handlers are attached by now, so setting these controls can raise their change
            // events, which write the same provider values back.
            itemsSelControl.ResetControl();
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            cmbAnalyseModeFilter.SelectedValue = DataViewModel.FilterPropertyProvider.AnalyseMode;
        }
        #endregion
    }
}
