/*
 * Code-behind for the additional filters of the categories activity summary, split into tabs. The
 * constructor builds the XAML, shows the currency tab only in multi-currency mode, and lets the
 * session date be left empty. ValidateView judges a tab by its index, and MemoPayee exposes the
 * memo/payee text box under a field-mapping key.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.Resources;
    using VALNEVIK.Huxley.API.Validation;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

    /// <summary>
    /// Interaction logic for CategoriesActivitySummaryAdditionalFiltersView.xaml
    /// </summary>
    public partial class CategoriesActivitySummaryAdditionalFiltersView : CustomControlHost
    {
        #region Enums

        /// <summary>
        /// Keys used by FieldMapper attributes to name the fields this view exposes.
        /// </summary>
        public enum MappingKeys
        {
            MemoPayee
        }
        /// <summary>
        /// Tab positions as passed to ValidateView; Unknown is -1, outside the 0-based range.
        /// </summary>
        private enum Tabs
        {
            Unknown = -1,
            Transactions = 0,
            Cards = 1,
            Jobs = 2,
            Categories = 3,
            Currencies = 4,
        }

        #endregion

        public CategoriesActivitySummaryAdditionalFiltersView()
        {
            this.InitializeComponent();

            // Hidden rather than Collapsed, so the tab keeps its space in the layout even when
            // multi-currency is off.
            tabCurrency.Visibility = DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            // Treats an empty session date as valid, which makes the date an optional filter.
            sessionDateControl.DateValidator.IsValidEmpty = true;
        }

        public override bool ValidateView(int viewIndex)
        {
            // Every value from 0 to 4 maps to a tab and passes; any other index, such as -1 or 5,
            // falls to the default branch and returns false.
            var viewType = (Tabs)viewIndex;
            switch (viewType)
            {
                case Tabs.Transactions: return true;
                case Tabs.Cards:
                case Tabs.Jobs:
                case Tabs.Categories: return true;

                case Tabs.Currencies:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Linked to MemoPayee in MappingKeys; the getter passes the box text through
        /// DefaultWhenBlank, and the setter writes the value into the box unchanged.
        /// </summary>
        [FieldMapper(MappingKeys.MemoPayee)]
        public string MemoPayee
        {
            get { return txtMemoPayee.Text.DefaultWhenBlank(); }
            set { txtMemoPayee.Text = value; }
        }
    }
}
