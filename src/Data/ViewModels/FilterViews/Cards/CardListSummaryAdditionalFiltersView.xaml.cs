/*
 * Builds the additional-filter panel for card reports, whose tabs hold custom lists, user ID and
 * currencies. After the host calls CustomizableRoutine, the custom-list tab and combos are shown
 * and filled for the report's selected card type, and the currency visibility is set for the kind
 * of data view model. The Loaded handler then picks the tab to open first. The three custom-list
 * selections are read and written through properties tagged with MappingKeys.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
    using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
    using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

    /// <summary>
    /// Interaction logic for CardListSummaryAdditionalFiltersView.xaml
    /// </summary>
    public partial class CardListSummaryAdditionalFiltersView : CustomControlHost
    {
        /// <summary>
        /// Member order must match the tab order in the hosted control, because each value is cast
        /// to int and used as a tab index in LoadCustomLists and ValidateView.
        /// </summary>
        private enum Tabs
        {
            CustomLists,
            UserID,
            Currencies
        }

        /// <summary>
        /// Keys passed to FieldMapper on the three custom-list properties, one per combo.
        /// </summary>
        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }

        /// <summary>
        /// Starts from the product profile in the constructor. CustomizableRoutine may later force
        /// it to Collapsed.
        /// </summary>
        public Visibility AccountRightBasicsNoVisibility { get; internal set; }

        public Visibility CurrencyVisibility { get; internal set; }

        /// <summary>
        /// The product-based visibility is assigned before InitializeComponent runs. The Loaded
        /// handler is attached last.
        /// </summary>
        public CardListSummaryAdditionalFiltersView()
        {
            // Collapsed only when the product code equals ProductCodeAccountRightBasic; every
            // other code gives Visible.
            this.AccountRightBasicsNoVisibility = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.ProductCodeAccountRightBasic
                                                  ? Visibility.Collapsed
                                                  : Visibility.Visible;
            this.InitializeComponent();
            Loaded += this.OnCardListSummaryAdditionalFiltersViewLoaded;
        }

        /// <summary>
        /// Runs once the view is loaded, after CustomizableRoutine may have hidden the custom-list
        /// tab.
        /// </summary>
        private void OnCardListSummaryAdditionalFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            if (this.filterTabUsers.Visibility == Visibility.Visible)
            {
                // The users tab is selected only when the custom-list tab is not visible. If both
                // are visible, the current tab selection is left unchanged.
                this.filterTabUsers.IsSelected = this.filterTabCustomLists.Visibility != Visibility.Visible;
            }
        }

        /// <summary>
        /// Custom lists are loaded first, so that tab's visibility and combo contents are in place
        /// before the currency visibility is decided.
        /// </summary>
        public override void CustomizableRoutine()
        {
            this.LoadCustomLists();

            // For card or card-address view models, the currency tab follows the multi-currency
            // setting. Any other view model always has it collapsed.
            if (this.DataViewModel is ICardDataViewModel || this.DataViewModel is CardAddressesDataViewModel)
            {
                // Not very elegant, but we need to use type checking here so we can cater to situations where somebody
                // is using an ICardDataViewModel (Card Status report) as well as CardAddressesDataViewModels (Card
                // Address Book Report) by handling each one separately.
                this.CurrencyVisibility = RFDataViewModelFactory.UseMultiCurrency
                                              ? Visibility.Visible
                                              : Visibility.Collapsed;
                // For these two view models, this overrides the product-based value set in the
                // constructor.
                if (this.DataViewModel is CardAddressesDataViewModel || this.DataViewModel is CardListSummaryDataViewModel)
                {
                    this.AccountRightBasicsNoVisibility = Visibility.Collapsed;
                }
            }
            else
            {
                this.CurrencyVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reads the selected card type from whichever supported view model is attached. It then
        /// shows or hides the custom-list tab and its three combos, refills the combos and sets
        /// their captions.
        /// </summary>
        public void LoadCustomLists()
        {
            // Stays None when the view model is neither type, which hides the tab and all three
            // combos.
            var cardType = CardType.None;
            if (this.DataViewModel is ICardDataViewModel)
            {
                cardType = (this.DataViewModel as ICardDataViewModel).FilterProperties.SelectedCardType;
            }
            else if (this.DataViewModel is CardAddressesDataViewModel)
            {
                cardType = (this.DataViewModel as CardAddressesDataViewModel).FilterProperties.SelectedCardType;
            }

            // The enum value is used directly as the tab index, so the tab position must match
            // Tabs.CustomLists.
            var tab = this.CustomControl.Tab((int)Tabs.CustomLists);
            if (cardType == CardType.None)
            {
                tab.Visibility = Visibility.Collapsed;
                this.cmbCustom1.Visibility = Visibility.Collapsed;
                this.cmbCustom2.Visibility = Visibility.Collapsed;
                this.cmbCustom3.Visibility = Visibility.Collapsed;
            }
            else
            {
                tab.Visibility = Visibility.Visible;
                this.cmbCustom1.Visibility = Visibility.Visible;
                this.cmbCustom2.Visibility = Visibility.Visible;
                this.cmbCustom3.Visibility = Visibility.Visible;
            }

            string lblCustom1;
            string lblCustom2;
            string lblCustom3;
            // Each supported card type reads captions for slots 0, 1 and 2 from its own label
            // group. It fills the combos from three consecutive list ids, one per combo. For
            // example, a Customer card type fills cmbCustom2 from list 8.
            switch (cardType)
            {
                case CardType.Supplier:
                    lblCustom1 = RFDataViewModelFactory.GetCustomLabel(2, 0).ListName;     // 2 = Supplier Custom List
                    lblCustom2 = RFDataViewModelFactory.GetCustomLabel(2, 1).ListName;
                    lblCustom3 = RFDataViewModelFactory.GetCustomLabel(2, 2).ListName;
                    LoadCustomListDesc(this.cmbCustom1, 4);     // 4 = Supplier1
                    LoadCustomListDesc(this.cmbCustom2, 5);
                    LoadCustomListDesc(this.cmbCustom3, 6);
                    break;
                case CardType.Customer:
                    lblCustom1 = RFDataViewModelFactory.GetCustomLabel(3, 0).ListName;     // 3 = Customer Custom List
                    lblCustom2 = RFDataViewModelFactory.GetCustomLabel(3, 1).ListName;     
                    lblCustom3 = RFDataViewModelFactory.GetCustomLabel(3, 2).ListName;     
                    LoadCustomListDesc(this.cmbCustom1, 7);     //  7 = Customer1
                    LoadCustomListDesc(this.cmbCustom2, 8);     
                    LoadCustomListDesc(this.cmbCustom3, 9);
                    break;
                case CardType.Employee:
                    lblCustom1 = RFDataViewModelFactory.GetCustomLabel(4, 0).ListName;     // 4 = Employee Custom List
                    lblCustom2 = RFDataViewModelFactory.GetCustomLabel(4, 1).ListName;     
                    lblCustom3 = RFDataViewModelFactory.GetCustomLabel(4, 2).ListName;     
                    LoadCustomListDesc(this.cmbCustom1, 10);    //  10 = Employee1
                    LoadCustomListDesc(this.cmbCustom2, 11);    
                    LoadCustomListDesc(this.cmbCustom3, 12);
                    break;
               case CardType.Job:
                    lblCustom1 = RFDataViewModelFactory.GetCustomLabel(5, 0).ListName;     // 5 = Project Custom List
                    lblCustom2 = RFDataViewModelFactory.GetCustomLabel(5, 1).ListName;     
                    lblCustom3 = RFDataViewModelFactory.GetCustomLabel(5, 2).ListName;     
                    LoadCustomListDesc(this.cmbCustom1, 13);    // 13 = Project1
                    LoadCustomListDesc(this.cmbCustom2, 14);
                    LoadCustomListDesc(this.cmbCustom3, 15);
                    break;
                // None, or any card type not handled above, leaves all three captions empty and
                // leaves the combo contents unchanged.
                default:
                    lblCustom1 = "";
                    lblCustom2 = "";
                    lblCustom3 = "";
                    break;
            }

            this.Custom1.Text = lblCustom1;
            this.Custom2.Text = lblCustom2;
            this.Custom3.Text = lblCustom3;
        }

        /// <summary>
        /// Replaces the combo's items with the values of one custom list, sorted by their text.
        /// </summary>
        private static void LoadCustomListDesc(RFRibbonComboBox comboNo, int listId)
        {
            // Items are cleared first, so rerunning LoadCustomLists after a card-type change does
            // not append duplicates.
            comboNo.Items.Clear();
            foreach (var listValue in RFDataViewModelFactory.GetCustomListValue(new[] { listId })
                                                            .OrderBy(c => c.Value))
            {
                comboNo.Items.Add(listValue.Value);
            }
        }

        /// <summary>
        /// Decides whether a tab index is valid for this view. The custom-list and user tabs always
        /// pass; the currency tab passes only with multi-currency on.
        /// </summary>
        public override bool ValidateView(int viewIndex)
        {
            switch ((Tabs)viewIndex)
            {
                case Tabs.CustomLists:
                    return true;
                case Tabs.UserID:
                    return true;
                case Tabs.Currencies:
                    return RFDataViewModelFactory.UseMultiCurrency;
            }

            // Reached for any index outside the three Tabs members, for example 3 or -1.
            return false;
        }

        #region FieldMapped Properties

        /// <summary>
        /// Each property maps one combo to its MappingKeys entry. The getter returns the selected
        /// item as a string, and the setter assigns SelectedValue.
        /// </summary>
        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // The value only matches an entry after LoadCustomLists has filled this combo for the
            // current card type.
            get { return this.cmbCustom1.GetSelectedItem<string>(); }
            set { this.cmbCustom1.SelectedValue = value; }
        }

        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get { return this.cmbCustom2.GetSelectedItem<string>(); }
            set { this.cmbCustom2.SelectedValue = value; }
        }

        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get { return this.cmbCustom3.GetSelectedItem<string>(); }
            set { this.cmbCustom3.SelectedValue = value; }
        }
        #endregion

    }
}
