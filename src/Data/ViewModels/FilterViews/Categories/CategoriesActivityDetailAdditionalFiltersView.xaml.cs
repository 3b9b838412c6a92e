using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Data.MetaModels.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.FilterViewChanges;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.Validation;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories
{
    /// <summary>
    /// Code behind of VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories.CategoriesActivityDetailAdditionalFiltersView
    /// </summary>
    public partial class CategoriesActivityDetailAdditionalFiltersView : CustomControlHost
    {
        /// <summary>
        /// The number tabs of this AdditionalFilter
        /// </summary>
        private enum Tabs
        {
            // ReSharper disable InconsistentNaming
            Unknown = -1,
            /// <summary>
            /// Values must match tab positions, as ValidateView casts the tab index straight to
            /// this enum. The XAML has no Categories tab, so index 3 is User ID and 4 is Currencies
            /// here.
            /// </summary>
            Transactions = 0,
            Cards = 1,
            Jobs = 2,
            Categories = 3,
            UserID = 4,
            // ReSharper restore InconsistentNaming
            Currencies = 5
        }

        /// <summary>
        /// Additional Filter key names - total 1 key(s)
        /// </summary>
        public enum MappingKeys
        {
            /// <summary>
            /// FieldMapper mapping key
            /// </summary>
            MemoPayee
        }

        /// <summary>
        /// Initialises a Activity Detail AdditionalFilterView
        /// </summary>
        public CategoriesActivityDetailAdditionalFiltersView()
        {
            InitializeComponent();

            // Hidden, not Collapsed, keeps the tab's space in the header row when multi-currency
            // is off.
            tabCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Hidden;
            // An empty session date counts as valid, so the date range is optional.
            sessionDateControl.DateValidator.IsValidEmpty = true;                                   
        }

        #region INTERFACES

        /// <summary>
        /// Validate each tab in a Activity Detail Report AdditionalFilters
        /// </summary>
        /// <param name="viewIndex"></param>
        /// <returns>true/false</returns>
        public override bool ValidateView(int viewIndex)
        {                                
            // Every known tab passes; only an index outside 0 to 5 fails.
            switch ((Tabs)viewIndex)
            {
                case Tabs.Transactions:
                    break;
                case Tabs.Cards:
                    break;
                case Tabs.Jobs:
                    break;
                case Tabs.Categories:
                    break;
                case Tabs.UserID:
                    break;
                case Tabs.Currencies:
                    break;
                default:
                    return false;
            }

            return true;
        }


        #endregion

        #region UI Bindings

        /// <summary>
        /// Get or set MemoPayee filter values.
        /// </summary>
        [FieldMapper(MappingKeys.MemoPayee)]
        public string MemoPayee
        {
            // Blank memo text maps to null so no memo filter is applied.
            get { return this.txtMemoPayee.Text.DefaultWhenBlank(null); }
            set { this.txtMemoPayee.Text = value; }
        }

        #endregion
    }
}
