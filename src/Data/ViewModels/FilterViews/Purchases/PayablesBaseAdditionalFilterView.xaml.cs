/*
 * Hosts the additional payables filter controls: three custom-list combo boxes and a currency tab.
 * The constructor shows the currency tab only when the factory reports multi-currency use.
 * CustomizableRoutine passes the three label and combo pairs to FilterViewHelper.LoadCustomLists.
 * The three string properties read and write each combo's selected item, and each is tagged with
 * its MappingKeys value through FieldMapper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// Interaction logic for PayablesBaseAdditionalFilterView.xaml
    /// </summary>
    public partial class PayablesBaseAdditionalFilterView : CustomControlHost
    {
        /// <summary>
        /// There is one key per custom-list property, and each property's FieldMapper attribute
        /// names its key.
        /// </summary>
        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }
        
        #region Constructors
        public PayablesBaseAdditionalFilterView()
        {
            InitializeComponent();
            // Hidden keeps the tab's layout space when multi-currency is off, where Collapsed
            // would remove it.
            this.tabCurrency.Visibility = RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Hidden;
        }

        #endregion

        #region Override Methods
        public override void CustomizableRoutine()
        {
            FilterViewHelper helper = new FilterViewHelper();

            // Indexes 0 to 2 pair each label with its combo in order, and the count of 3 passed
            // below matches the length of this array.
            CustomListBind[] binds = new CustomListBind[] { new CustomListBind(0, this.lblCustomList1, this.cmbCustom1), 
                                                            new CustomListBind(1, this.lblCustomList2, this.cmbCustom2), 
                                                            new CustomListBind(2, this.lblCustomList3, this.cmbCustom3) };

            helper.LoadCustomLists(binds, 3);
        }

        public override bool ValidateView(int viewIndex)
        {            
            // Every view index passes, since this view imposes no rule on its inputs.
            return true;
        }

        #endregion

        #region Property Binding
        

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            get
            {
                // The as cast gives null when nothing is selected or when the selected item is not
                // a string.
                return this.cmbCustom1.SelectedItem as string;
            }
            set
            {
                this.cmbCustom1.SelectedItem = value;
            }
        }

        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get
            {
                return this.cmbCustom2.SelectedItem as string;
            }
            set
            {
                this.cmbCustom2.SelectedItem = value;
            }
        }

        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get
            {
                return this.cmbCustom3.SelectedItem as string;
            }
            set
            {
                this.cmbCustom3.SelectedItem = value;
            }
        }
        #endregion
    }
}
