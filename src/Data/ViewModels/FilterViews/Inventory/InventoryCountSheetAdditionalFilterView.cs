/*
 * Extra filter view for the inventory count sheet with three combo boxes. Each combo is filled
 * from a custom list and exposed as a string property tagged with a MappingKeys value through
 * FieldMapper. CustomizableRoutine loads the lists, while the focus handler and ValidateView keep
 * a combo from holding typed text that matches no selected entry.
 */
using System.Windows.Controls;
using System.Windows.Input;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public partial class InventoryCountSheetAdditionalFilterView
    {
        /// <summary>
        /// Keys passed to FieldMapper, one per custom list property.
        /// </summary>
        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }

        
        public InventoryCountSheetAdditionalFilterView()
        {
            InitializeComponent();

            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
        }

        public override void CustomizableRoutine()
        {
            LoadCustomLists();
        }

        /// <summary>
        /// Ignores viewIndex and always returns true. It only blanks the text of any combo that has
        /// typed text but no selected item.
        /// </summary>
        public override bool ValidateView(int viewIndex)
        {
            //If the item in the combo box does not exsit in the combo list and there is any in text field, make it to none
            if (!string.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedItem == null)
                cmbCustom1.Text = string.Empty;
            
            if (!string.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedItem == null)
                cmbCustom2.Text = string.Empty;
        
            if (!string.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedItem == null)
                cmbCustom3.Text = string.Empty;

            return true;
        }


        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // Returns null when nothing is selected or when the selected item is not a string; the
            // setters work the same way for lists 2 and 3.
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


        #region Private Methods

        private void LoadCustomLists()
        {
            FilterViewHelper filterViewHelper = new FilterViewHelper();
            // Each entry pairs a list index from 0 to 2 with its card and its combo box.
            CustomListBind[] ctx = 
            {
                new CustomListBind(0, CardCustomList1, cmbCustom1),
                new CustomListBind(1, CardCustomList2, cmbCustom2), 
                new CustomListBind(2, CardCustomList3, cmbCustom3)
            };
            filterViewHelper.LoadCustomLists(ctx, 1);
        }

        /// <summary>
        /// Marking the preview event handled cancels the focus move. The user therefore stays in a
        /// combo whose text has no selected item, and that text is selected for overtyping. Senders
        /// that are not an RFRibbonComboBox are ignored.
        /// </summary>
        private static void customList_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var combo = sender as RFRibbonComboBox;
            if (combo != null)
            {
                if (!string.IsNullOrEmpty(combo.Text) && combo.SelectedItem == null)
                {
                    e.Handled = true;
                    combo.SelectText();
                }
            }
        }
        #endregion
    }
}
