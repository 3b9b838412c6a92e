using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Custom Filter View for Sales Items List Summary report
    /// </summary>
    public partial class ItemsListSummaryAdditionalFilterView : CustomControlHost
    {
        /// <summary>
        /// Initialises a new instance of the ItemsListSummaryAdditionalFilterView class
        /// </summary>
        public ItemsListSummaryAdditionalFilterView()
        {
            InitializeComponent();

            // All three combos share one handler, which works out which combo lost focus from the
            // sender.
            cmbCustom1.PreviewLostKeyboardFocus += OnCustomListLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += OnCustomListLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += OnCustomListLostKeyboardFocus;
        }

        /// <summary>
        /// Mapping keys of the custom list fields
        /// </summary>
        public enum MappingKeys
        {
            /// <summary>
            /// Custom list 1
            /// </summary>
            CustomList1 = 0,

            /// <summary>
            /// Custom list 2
            /// </summary>
            CustomList2 = 1,

            /// <summary>
            /// Custom list 3
            /// </summary>
            CustomList3 = 2
        }

        /// <summary>
        /// Load Custom list
        /// </summary>
        public override void CustomizableRoutine()
        {
            LoadCustomLists();
        }
        
        /// <summary>
        /// Validate view
        /// </summary>
        /// <param name="viewIndex">View index</param>
        /// <returns>If the view is valid</returns>
        public override bool ValidateView(int viewIndex)
        {
            // Text typed into the editable combo that matches no list entry is cleared, so the
            // report is never run on a value the list does not hold.
            if (!string.IsNullOrEmpty(this.cmbCustom1.Text) && (this.cmbCustom1.SelectedItem == null))
            {
                this.cmbCustom1.Text = string.Empty;
            }

            if (!string.IsNullOrEmpty(this.cmbCustom2.Text) && (this.cmbCustom2.SelectedItem == null))
            {
                this.cmbCustom2.Text = string.Empty;
            }

            if (!string.IsNullOrEmpty(this.cmbCustom3.Text) && (this.cmbCustom3.SelectedItem == null))
            {
                this.cmbCustom3.Text = string.Empty;
            }

            // Always reports valid, because any unmatched text has already been cleared above.
            return true;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the custom list 1 item
        /// </summary>
        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            get
            {
                // Only a picked list entry counts; typed text that matches no entry reads as null.
                return cmbCustom1.SelectedItem as string;
            }

            set
            {
                // Setting a value that is not in the combo's items leaves nothing selected.
                cmbCustom1.SelectedItem = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom list 2 item
        /// </summary>
        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get
            {
                return cmbCustom2.SelectedItem as string;
            }

            set
            {
                cmbCustom2.SelectedItem = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom list 3 item
        /// </summary>
        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get
            {
                return cmbCustom3.SelectedItem as string;
            }

            set
            {
                cmbCustom3.SelectedItem = value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Load custom list
        /// </summary>
        private void LoadCustomLists()
        {
            IRFCustomListDataModel customListDataModel = null;
            // A data view model that carries its own custom lists is preferred over the factory
            // lookup.
            if (DataViewModel is ICustomFieldAndListDataModel)
            {
                customListDataModel = ((ICustomFieldAndListDataModel)DataViewModel).CustomListDataModel;
            }

            if (customListDataModel == null)
            {
                var customValuesDataModel = RFDataViewModelFactory.GetCustomValues(CustomListType.ItemList);
                if (customValuesDataModel == null || customValuesDataModel.CustomListDataModel == null)
                {
                    // With no custom list model from either source, the labels and combos stay
                    // empty.
                    return;
                }

                customListDataModel = customValuesDataModel.CustomListDataModel;
            }

            LoadCustomLists(customListDataModel);
        }

        /// <summary>
        /// Load custom lists
        /// </summary>
        /// <param name="customListDataModel">Custom list data model</param>
        private void LoadCustomLists(IRFCustomListDataModel customListDataModel)
        {
            // Indexes 0, 1 and 2 line up with MappingKeys CustomList1 to CustomList3 and with
            // cmbCustom1 to cmbCustom3.
            CardCustomList1.Text = customListDataModel.GetLabel(CustomListType.ItemList, 0) + ":";
            CardCustomList2.Text = customListDataModel.GetLabel(CustomListType.ItemList, 1) + ":";
            CardCustomList3.Text = customListDataModel.GetLabel(CustomListType.ItemList, 2) + ":";

            LoadCustomListDesc(cmbCustom1, customListDataModel.GetValues(CustomListType.ItemList, 0));
            LoadCustomListDesc(cmbCustom2, customListDataModel.GetValues(CustomListType.ItemList, 1));
            LoadCustomListDesc(cmbCustom3, customListDataModel.GetValues(CustomListType.ItemList, 2));
        }

        /// <summary>
        /// Load custom list description into item source
        /// </summary>
        /// <param name="cbo">Items control</param>
        /// <param name="customListValues">Custom list values</param>
        private void LoadCustomListDesc(ItemsControl cbo, IEnumerable<string> customListValues)
        {
            // Clearing first lets a reload replace the old entries rather than add to them; a null
            // list leaves the combo empty.
            cbo.Items.Clear();
            if (customListValues == null)
            {
                return;
            }

            foreach (string item in customListValues)
            {
                cbo.Items.Add(item);
            }
        }

        /// <summary>
        /// Occurs when keyboard focus is about to be lost.
        /// If nonexistent search is typed into the combobox, the text would be selected allowing a quick overwrite.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private static void OnCustomListLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Core.Presentation.Controls.RFRibbonComboBox combo = sender as Core.Presentation.Controls.RFRibbonComboBox;
            // Focus is only held back while the combo shows typed text that matches no entry.
            if (combo == null || string.IsNullOrEmpty(combo.Text) || combo.SelectedItem != null)
            {
                return;
            }

            // mark as handled to stop control being focused
            e.Handled = true;
            // Selecting the text lets the user overwrite the unmatched entry straight away.
            combo.SelectText();
        }


        #endregion
    }
}
