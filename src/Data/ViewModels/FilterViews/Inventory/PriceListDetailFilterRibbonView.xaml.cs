/*
 * Binds the primary price-list-detail filters to a PriceListDetailDataViewModel: an item-selection
 * control, a price-level combo and an include-zero-balance check box. The combo's position doubles
 * as the PriceLevel value, converted by an integer cast in both directions. As in the
 * price-analysis ribbon, values are copied into the controls under _notTriggerEvent before the
 * handlers are attached. The handlers then write user edits back to FilterPropertyProvider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for PriceListDetailFilterRibbonView.xaml
    /// </summary>
    public partial class PriceListDetailFilterRibbonView : ReportPrimaryFiltersView
    {
        private bool _notTriggerEvent = false;

        #region Properties
        public PriceListDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel as PriceListDetailDataViewModel; }
        }
        #endregion

        #region Constructors and Initialisation
        public PriceListDetailFilterRibbonView() : this(null)
        {
        }

        public PriceListDetailFilterRibbonView(PriceListDetailDataViewModel priceListDetailDataViewModel)
            : base(priceListDetailDataViewModel)
        {
            InitializeComponent();
            // The seven entries occupy indexes 0 to 6, and their order matters.
            // InitialiseFilterItems and the selection handler treat the index as the PriceLevel
            // value, so the entries must be added before that call.
            cmbPriceLevel.Items.Add("All");
            cmbPriceLevel.Items.Add("Level A");
            cmbPriceLevel.Items.Add("Level B");
            cmbPriceLevel.Items.Add("Level C");
            cmbPriceLevel.Items.Add("Level D");
            cmbPriceLevel.Items.Add("Level E");
            cmbPriceLevel.Items.Add("Level F");
            // This runs before the handler is attached, so it does not reach the view model.
            cmbPriceLevel.SelectedIndex = 0;
            InitialiseFilterItems();
        }

        private void InitialiseFilterItems()
        {
            _notTriggerEvent = true;

            if (DataViewModel != null)
            {
                //Bind Item Control
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;

                // Bind Price Level
                cmbPriceLevel.SelectedIndex = (int)DataViewModel.FilterPropertyProvider.PriceLevel;

                // Bind IncludeZeroBalance 
                chkIncludeZeroBalance.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            }

            _notTriggerEvent = false;

            //Event Handler
            cmbPriceLevel.SelectionChanged += cmbPriceLevel_SelectionChanged;
            chkIncludeZeroBalance.Checked += chkIncludeZeroBalance_Changed;
            chkIncludeZeroBalance.Unchecked += chkIncludeZeroBalance_Changed;
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Puts the combo back on "All" and reloads the check box from the view model; under the
        /// flag, neither change reaches the view model. The item control is then cleared.
        /// </summary>
        public override void OnFiltersReset()
        {
            _notTriggerEvent = true;

            // Bind Price Level
            cmbPriceLevel.SelectedIndex = 0;

            // Bind IncludeZeroBalance
            chkIncludeZeroBalance.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;

            _notTriggerEvent = false;
            //Reset Item Control
            itemsSelControl.ResetControl();
        }
        #endregion

        #region Component Event Handler
        private void cmbPriceLevel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            // Converts the index back to the enum: choosing "Level B" (index 2) stores the
            // PriceLevel whose value is 2.
            DataViewModel.FilterPropertyProvider.PriceLevel = (PriceLevel)cmbPriceLevel.SelectedIndex;
        }

        private void chkIncludeZeroBalance_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            // A null check state is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBalance.IsChecked.HasValue ? chkIncludeZeroBalance.IsChecked.Value : false;
        }

        /// <summary>
        /// Update the viewmodel if an entity selection event occurs
        /// </summary>
        private void itemsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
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
                // Pushes the view model's ItemsFilters into the control after a browse click, so
                // the control shows the stored ids.
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
            }
        }
        #endregion
    }
}
