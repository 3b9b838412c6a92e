/*
 * Provides an additional filter panel with three custom-list combo boxes. CustomizableRoutine
 * pairs each label and combo box with list index 0, 1 or 2 and passes them to FilterViewHelper to
 * load. The three FieldMapper-tagged properties expose each combo box's selected string under its
 * mapping key. ValidateView accepts every view index.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public partial class AutoBuildItemAdditionalFilterView
    {
        public AutoBuildItemAdditionalFilterView()
        {
            InitializeComponent();
        }

        #region custom controls

        public override void CustomizableRoutine()
        {
            // Each binding ties a list index to its label and combo box, so list 0 fills
            // lblCustomList1 and cmbCustom1.
            var filterViewHelper = new FilterViewHelper();
            CustomListBind[] bindings = 
                {                     
                    new CustomListBind(0, lblCustomList1, cmbCustom1),
                    new CustomListBind(1, lblCustomList2, cmbCustom2),
                    new CustomListBind(2, lblCustomList3, cmbCustom3)
                };

            filterViewHelper.LoadCustomLists(bindings, 1);
        }

        #endregion

        #region enums

        enum Tabs
        {
            Unknown = -1,
            CustomLists = 0
        }

        public enum MappingKeys
        {
            CustomList1,
            CustomList2,
            CustomList3
        }

        /// <summary>
        /// A SelectedIndex of -1 (no tab) maps to Unknown. Otherwise the index is cast directly, so
        /// 0 gives CustomLists.
        /// </summary>
        private Tabs SelectedTab
        {
            get
            {
                if (uiTabControl.SelectedIndex < 0)
                {
                    return Tabs.Unknown;
                }
                return (Tabs)uiTabControl.SelectedIndex;
            }
        }

        #endregion

        #region additional filters

        public override bool ValidateView(int viewIndex)
        {
            return true;
        }

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // Returns null when nothing is selected or the selected item is not a string. The
            // setter selects whatever value is passed in.
            get { return cmbCustom1.SelectedItem as string; }
            set
            {
                cmbCustom1.SelectedItem = value;
            }
        }

        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get { return cmbCustom2.SelectedItem as string; }
            set
            {
                cmbCustom2.SelectedItem = value;
            }
        }

        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get { return cmbCustom3.SelectedItem as string; }
            set
            {
                cmbCustom3.SelectedItem = value;
            }
        }
        #endregion
    }
}
