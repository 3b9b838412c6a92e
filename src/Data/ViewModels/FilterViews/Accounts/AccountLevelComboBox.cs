/*
 * Ribbon combo box offering account levels 1 to 4, each as an AccountLevelFilterItem whose
 * ToString supplies the shown text, with level 4 selected once the control is initialised.
 * SelectedValue maps between the selected item and its level number.
 */
using System;
using System.Linq;
using System.Windows;

using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    public class AccountLevelComboBox : RFRibbonComboBox
    {
        #region properties

        public int? SelectedValue
        {
            get
            {
                var selectedItem = GetSelectedItem<AccountLevelFilterItem>();
                if (selectedItem != null)
                {
                    return selectedItem.Level;
                }
                return null;
            }

            set
            {
                // Null is ignored and leaves the selection as it is; a level with no item, such as
                // 7, makes FirstOrDefault return null and clears the selection.
                if (value == null) return;
                SelectedItem = GetItems<AccountLevelFilterItem>().
                        FirstOrDefault(item => item.Level == value);
            }
        }

        #endregion properties
        
        #region ctors

        public AccountLevelComboBox()
        {
        }

        #endregion ctors

        #region overrides

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            AccountLevelFilterItem levelFour = null;

            // i runs 1 to 4, giving "Level 1" to "Level 4"; the fourth item is kept as the default
            // selection.
            for (int i = 1; i < 5; i++)
            {
                AccountLevelFilterItem levelItem = new AccountLevelFilterItem
                {
                    Level = i,
                    LevelString = string.Format("Level {0}", i)
                };

                Items.Add(levelItem);

                if (i == 4)
                {
                    levelFour = levelItem;
                }
            }

            if (levelFour != null)
            {
                SelectedItem = levelFour;
            }
        }

        #endregion overrides

    }

    public class AccountLevelFilterItem
    {
        #region fields
        public int Level;
		public string LevelString;
        #endregion fields

        #region overrides

        /// <summary>
        /// Supplies the combo's display text, since items without a template are shown by ToString.
        /// </summary>
        public override string ToString()
        {
            return LevelString;
        }
        #endregion overrides
    }
}
