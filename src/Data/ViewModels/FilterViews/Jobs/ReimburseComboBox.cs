/*
 * A ribbon combo box offering two reimburse statuses, Excluded and IncludeFutureAndReimbursible,
 * each labelled with localised text. On initialisation it builds one filter item per status, in
 * list order, and selects Excluded. SelectedValue maps between the selected item and its status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    public class ReimburseComboBox : RFRibbonComboBox
    {
        public ReimburseStatus SelectedValue
        {
            get
            {
                // Falls back to Excluded when nothing is selected, which matches the initial
                // selection.
                var item = GetSelectedItem<ReimburseStatusFilterItem>();
                if (item != null)
                {
                    return item.Status;
                }

                return ReimburseStatus.Excluded;
            }

            set
            {
                // A status that is not in the list, or a value set before the items exist, matches
                // nothing and clears the selection. The getter then reads it as Excluded.
                SelectedItem = GetItems<ReimburseStatusFilterItem>().FirstOrDefault(item => item.Status == value);
            }
        }

        private readonly IList<ReimburseStatus> _reimburseStatusList = new List<ReimburseStatus>
            { 
                ReimburseStatus.Excluded, 
                ReimburseStatus.IncludeFutureAndReimbursible
            };

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ReimburseStatusFilterItem excludedItem = null;
            foreach (var reimburseStatus in _reimburseStatusList)
            {
                // Labels are resolved here at initialisation, whereas the sell-price combo
                // resolves its labels when the control is constructed.
                var item = new ReimburseStatusFilterItem
                {
                    Status = reimburseStatus,
                    Description = RFLocalisationUtil.GetRFLocalisedText(reimburseStatus)
                };

                Items.Add(item);
                if (reimburseStatus == ReimburseStatus.Excluded)
                {
                    excludedItem = item;
                }
            }

            if (excludedItem != null)
            {
                SelectedItem = excludedItem;
            }
        }
    }

    public class ReimburseStatusFilterItem
    {
        public ReimburseStatus Status;
        public string Description;

        /// <summary>
        /// Returns the localised label, which serves as the item's text when the item is shown
        /// without a template.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
