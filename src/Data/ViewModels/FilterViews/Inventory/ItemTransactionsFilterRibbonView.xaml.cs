/*
 * The item transactions report uses this ribbon to pick a source journal, a period-13 option and a
 * set of inventoried items. Each pick is copied into DataViewModel.FilterPropertyProvider. At
 * build time the source journal combo gets four fixed entries and takes any saved "SOURCEJOURNAL"
 * parameter. That initial choice is kept so OnFiltersReset can return to it. With the
 * parameterless constructor, or a view model that is not an ItemTransactionsDataViewModel,
 * DataViewModel is null, and no items are loaded and no handlers are wired.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for ItemTransactionsFilterRibbonView.xaml
    /// </summary>
    public partial class ItemTransactionsFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Source of the journal selected once setup finishes; OnFiltersReset restores it.
        /// </summary>
        private int _initialiateSelectedJounalType;
        public ItemTransactionsFilterRibbonView()
            : this(null)
        {
        }

        public ItemTransactionsFilterRibbonView(IReportDataViewModel itemTransViewModel)
            : base(itemTransViewModel)
        {
            InitializeComponent();
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        #region Properties
        /// <summary>
        /// The "as" cast yields null for any other view model type, which skips setup in the
        /// constructor.
        /// </summary>
        public ItemTransactionsDataViewModel DataViewModel
        {
            get { return base.DataViewModel as ItemTransactionsDataViewModel; }
        }

        public Period13Options SelectedPeriod13Option
        {
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
        }
        #endregion Properties
        #region Selected Property
        public int SelectedSourceJournal
        {
            get
            {
                var item = cmbFilterSourceJournal.GetSelectedItem<SourceJournalFilterItem>();
                // Falls back to All when the combo has no selection.
                return item != null ? item.Source : (int)SourceJournalTypes.All;
            }
        }
        #endregion

        #region Private methods
        private void InitialiseFilterItems()
        {
            cmbFilterSourceJournal.Items.Clear();
            // Fills the combo with Sales, Purchases, Inventory and All, in that order; "Inventory"
            // stands for Adjustment journals.
            for (int i = 0; i < 4; i++)
            {
                var name = string.Empty;
                var value = SourceJournalTypes.All;
                switch (i)
                {
                    case 0:
                        name = "Sales";
                        value = SourceJournalTypes.Sale;
                        break;
                    case 1:
                        name = "Purchases";
                        value = SourceJournalTypes.Purchase;
                        break;
                    case 2:
                        name = "Inventory";
                        value = SourceJournalTypes.Adjustment;
                        break;
                    case 3:
                        name = "All";
                        value = SourceJournalTypes.All;
                        break;
                }
                cmbFilterSourceJournal.Items.Add(new SourceJournalFilterItem() { Source = (int)value, SourceName = name });
            }

            // All is selected before SelectionChanged is subscribed, so this default is not
            // written to the provider.
            cmbFilterSourceJournal.SelectedItem = cmbFilterSourceJournal.GetItems<SourceJournalFilterItem>()
                .FirstOrDefault(item => item.Source == (int)SourceJournalTypes.All);

            // Subscribing here means a restored saved value is pushed to the provider. A saved All
            // changes nothing, so it raises no event.
            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;

            // A stored value matching no entry leaves SelectedItem null, and the cast on the next
            // line then fails.
            if (DataViewModel.DataParameters.ContainsKey("SOURCEJOURNAL"))
                cmbFilterSourceJournal.SelectedItem = cmbFilterSourceJournal.GetItems<SourceJournalFilterItem>()
               .FirstOrDefault(item => item.Source == (int)DataViewModel.DataParameters["SOURCEJOURNAL"]);

            // Read after the restore, so a later reset goes back to the saved journal, not to All.
            _initialiateSelectedJounalType = ((SourceJournalFilterItem)cmbFilterSourceJournal.SelectedItem).Source;

            InitialiseItemSelectionControl();
            // The entity handlers are attached after ResetControl, so events raised during setup
            // never reach the provider.
            itemsSelControl.ResetControl();
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
        }

        private void InitialiseItemSelectionControl()
        {
            // Limits the item picker to inventoried items through the "OnlyInventoriedItems"
            // parameter.
            itemsSelControl.FilterParameters = new RFDataParameterCollection()
            {
                {"OnlyInventoriedItems", new object[] { global::VALNEVIK.Huxley.Presentation.API.PresentationEntities.ItemType.Inventoried }}
            };
        }
        #endregion Private methods

        #region Events handler

        private void cmbFilterSourceJournal_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A selection change can add nothing, for example when the selection is cleared; the
            // provider keeps its value then.
            if (e.AddedItems.Count == 0)
                return;
            var selectedItem = e.AddedItems[0] as SourceJournalFilterItem;
            if (selectedItem == null)
                return;
            DataViewModel.FilterPropertyProvider.SelectedSourceJournal = selectedItem.Source;
        }

        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            // The browse dialog opens with the items already held by the provider marked as
            // chosen.
            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.SelectedItems;
        }

        private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.FilterPropertyProvider.SelectedItems = args.EntitySelection.SelectedEntityIds;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Reads the option from the combo's SelectedPeriod13Option instead of the event
            // arguments.
            DataViewModel.FilterPropertyProvider.SelectedP13Option = this.SelectedPeriod13Option;
        }
        #endregion Events handler

        #region Overrides
        /// <summary>
        /// The base reset runs first, then the item picker is cleared and the journal goes back to
        /// its initial entry. If that differs from the current one, SelectionChanged updates the
        /// provider.
        /// </summary>
        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            itemsSelControl.ResetControl();
            cmbFilterSourceJournal.SelectedItem = cmbFilterSourceJournal.GetItems<SourceJournalFilterItem>()
                .FirstOrDefault(item => item.Source == _initialiateSelectedJounalType);
        }
        #endregion Overrides
    }
}
