/*
 * Hosts three combo boxes holding custom-list filter values for the price list summary report and
 * exposes each selection as a string property tagged with a FieldMapper key. CustomizableRoutine
 * fills the combos through FilterViewHelper, pairing each with an index and its CardCustomList
 * value. Text typed into a combo that matches no entry is handled twice: leaving the combo is
 * blocked with the text selected, and ValidateView clears any such text. As a result, the mapped
 * properties only see real list entries.
 */
using System.Windows;
using System.Windows.Input;
using VALNEVIK.Huxley.RF.API.Core.EventDispatcher;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Messaging;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Events;
using VALNEVIK.Huxley.RF.Core.Presentation.Extensions;
using VALNEVIK.Huxley.RF.Core.Presentation.Messaging;
using VALNEVIK.Huxley.RF.Core.Presentation.Utilities;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for PriceListSummaryAdditionalFilterView.xaml
    /// </summary>
    public partial class PriceListSummaryAdditionalFilterView : CustomControlHost
    {
        #region Enumerations

        /// <summary>
        /// Keys used by the FieldMapper attributes; each names one of the three custom-list
        /// properties below.
        /// </summary>
        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }

        #endregion

        #region Constructors

        public PriceListSummaryAdditionalFilterView()
        {
            InitializeComponent();
            // All three combos share one static handler, which identifies the box through the
            // sender.
            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
        }

        #endregion Constructors

        #region Public Override Methods

        public override void CustomizableRoutine()
        {
            LoadCustomLists();
        }

        /// <summary>
        /// Always returns true for any viewIndex; it only clears unmatched typed text and never
        /// rejects the view.
        /// </summary>
        public override bool ValidateView(int viewIndex)
        {
            if (!string.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedItem == null)
                cmbCustom1.Text = string.Empty;
            if (!string.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedItem == null)
                cmbCustom2.Text = string.Empty;
            if (!string.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedItem == null)
                cmbCustom3.Text = string.Empty;
            return true;
        }

        #endregion

        #region Parameters

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // Yields null when no item is selected or the selected item is not a string.
            get { return cmbCustom1.SelectedItem as string; }
            set { cmbCustom1.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get { return cmbCustom2.SelectedItem as string; }
            set { cmbCustom2.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get { return cmbCustom3.SelectedItem as string; }
            set { cmbCustom3.SelectedItem = value; }
        }

        #endregion Parameters

        #region Private Methods

        private void LoadCustomLists()
        {
            FilterViewHelper helper = new FilterViewHelper();
            // Each entry pairs a zero-based index with a CardCustomList value and the combo it
            // fills.
            CustomListBind[] customList = new[]
            {
                new CustomListBind(0, CardCustomList1, cmbCustom1),
                new CustomListBind(1, CardCustomList2, cmbCustom2),
                new CustomListBind(2, CardCustomList3, cmbCustom3)
            };

            helper.LoadCustomLists(customList, 1);

        }

        private static void customList_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            RFRibbonComboBox comboBox = sender as RFRibbonComboBox;
            if (comboBox != null && !string.IsNullOrEmpty(comboBox.Text) && comboBox.SelectedItem == null)
            {
                // Handling the preview event cancels the focus change, and selecting the text lets
                // the user retype the unmatched value.
                e.Handled = true;
                comboBox.SelectText();
            }
        }


        #endregion

    }
}
