using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for ItemsSalesHistoryFilterRibbonView.xaml
    /// </summary>
    public partial class ItemsSalesHistoryFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Initializes a new instance of the class <see cref="ItemsSalesHistoryFilterRibbonView"/>.
        /// </summary>
        public ItemsSalesHistoryFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class <see cref="ItemsSalesHistoryFilterRibbonView"/>.
        /// </summary>
        /// <param name="saleViewModel">Items sales history view model</param>
        public ItemsSalesHistoryFilterRibbonView(ItemsSalesHistoryDataViewModel saleViewModel)
            : base(saleViewModel)
        {
            InitializeComponent();
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        /// <summary>
        /// Gets data view model
        /// </summary>
        public ItemsSalesHistoryDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as ItemsSalesHistoryDataViewModel;
            }
        }

        private void InitialiseFilterItems()
        {
            // Saved item ids are applied only when a filter provider exists, but the view model
            // itself must not be null.
            if (DataViewModel.FilterPropertyProvider != null)
            {
                this.itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemFilters;
            }

            // Inactive items are shown unless the SHOWINACTIVEITEMS report parameter says
            // otherwise; it defaults to true.
            this.itemsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter<bool>("SHOWINACTIVEITEMS", true));
            this.itemsSelControl.EntitySelectionBrowseButtonClicked += this.EntitySelectionBrowseButtonClicked;
            this.itemsSelControl.EntitySelectionChanged += this.EntitySelectionChanged;
        }

        private void EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel.FilterPropertyProvider == null)
            {
                return;
            }

            DataViewModel.FilterPropertyProvider.ItemFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            if (DataViewModel.FilterPropertyProvider == null)
            {
                return;
            }

            // The stored ids are put back before browsing so the picker opens on the current
            // selection.
            this.itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemFilters;
        }

        /// <summary>
        /// Module to trigger when Reset Filters menu button is clicked 
        /// </summary>
        public override void OnFiltersReset()
        {
            itemsSelControl.ResetControl();
        }

        /// <summary>
        /// Gets a value indicating whether has any filter
        /// </summary>
        public override bool HasFilters
        {
            // An empty list of item ids counts as no filter, the same as a null list.
            get { return DataViewModel.FilterPropertyProvider != null && DataViewModel.FilterPropertyProvider.ItemFilters != null && DataViewModel.FilterPropertyProvider.ItemFilters.Any(); }
        }
    }
}
