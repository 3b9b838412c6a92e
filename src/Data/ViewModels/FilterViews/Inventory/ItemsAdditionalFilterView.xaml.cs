/*
 * Hosts three custom-list combo boxes for additional item filters and exposes each selected entry
 * as a string property tagged with a mapping key. The lists are filled in CustomizableRoutine
 * through FilterViewHelper. Text typed into a box that matches no entry is handled in two ways:
 * when the box loses focus it keeps focus with its text selected, and on validation the text is
 * cleared.
 */
using System.Windows.Controls;
using System.Windows.Input;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for ItemsAdditionalFilterView.xaml
    /// </summary>
    public partial class ItemsAdditionalFilterView : CustomControlHost
    {
        public ItemsAdditionalFilterView()
        {
            InitializeComponent();

            // All three boxes share one handler, which works from the sender.
            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
        }

        public override void CustomizableRoutine()
        {
            LoadCustomLists();
        }

        public override bool ValidateView(int viewIndex)
        {
            // Free text with no matching item is discarded so only real entries remain, and
            // validation itself never fails.
            if (!string.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedItem == null)
            {
                cmbCustom1.Text = string.Empty;
            }
            if (!string.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedItem == null)
            {
                cmbCustom2.Text = string.Empty;
            }
            if (!string.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedItem == null)
            {
                cmbCustom3.Text = string.Empty;
            }
            return true;
        }

        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // Null when nothing is selected or the selected item is not a string; the same holds
            // for all three properties.
            get => cmbCustom1.SelectedItem as string;
            set => cmbCustom1.SelectedItem = value;
        }

        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get => cmbCustom2.SelectedItem as string;
            set => cmbCustom2.SelectedItem = value;
        }

        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get => cmbCustom3.SelectedItem as string;
            set => cmbCustom3.SelectedItem = value;
        }

        private void LoadCustomLists()
        {
            var filterViewHelper = new FilterViewHelper();
            // Each entry pairs an index from 0 to 2 with a card custom list and its combo box.
            CustomListBind[] collection =
            {
                new CustomListBind(0, CardCustomList1, cmbCustom1),
                new CustomListBind(1, CardCustomList2, cmbCustom2),
                new CustomListBind(2, CardCustomList3, cmbCustom3)
            };
            filterViewHelper.LoadCustomLists(collection, 1);
        }

        private static void customList_PreviewLostKeyboardFocus(object sender,
            KeyboardFocusChangedEventArgs e)
        {
            if (sender is RFRibbonComboBox comboBox && !string.IsNullOrEmpty(comboBox.Text) &&
                comboBox.SelectedItem == null)
            {
                // Marking the preview event handled cancels the focus change, so the user cannot
                // leave the box while its text matches no entry.
                e.Handled = true;
                comboBox.SelectText();
            }
        }
    }
}
