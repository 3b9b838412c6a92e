/*
 * Defines a slip-status ribbon combo box whose items pair a SlipStatus with localised text.
 * OnInitialized adds Completed, InProgress and Both in that order and selects Completed.
 * SelectedValue converts between the chosen item and the enum, defaulting to Completed.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	/// <summary>
	/// Slip Status combobox filter item
	/// </summary>
	public class SlipStatusFilterItem
	{
		public SlipStatus Status;
		public string Description;

		public override string ToString()
		{
			return Description;
		}
	}

   public class SlipStatusComboBox : RFRibbonComboBox
   {
       /// <summary>
        /// This combobox's selected slip status value
        /// </summary>
        public SlipStatus SelectedValue
       {
           get
           {
               var item = GetSelectedItem<SlipStatusFilterItem>();
               // Completed is both the fallback here and the initial selection, so an empty combo
               // reads the same as the default.
               return item != null ? item.Status : SlipStatus.Completed;
           } 
           set
           {
               // A value with no matching item leaves SelectedItem null, which the getter then
               // reports as Completed.
               SelectedItem = GetItems<SlipStatusFilterItem>().FirstOrDefault(item => item.Status == value);
           }
        }

		/// <summary>
		/// This list provide the items in the order of creation
		/// </summary>		
		private readonly IList<SlipStatus> _slipStatusList = new List<SlipStatus>
	    {
	        SlipStatus.Completed,
	        SlipStatus.InProgress,
	        SlipStatus.Both
	    };

		protected override void OnInitialized(System.EventArgs e)
		{
			base.OnInitialized(e);

			// Build the Filters control
			SlipStatusFilterItem defaultItem = null;
			foreach(SlipStatus slipStatus in _slipStatusList)
			{
				var item = new SlipStatusFilterItem
				{
					Status = slipStatus,
					Description = RFLocalisationUtil.GetRFLocalisedText(slipStatus)
				};
				this.Items.Add(item);

				// Completed is the first entry, so the default is also the item at index 0.
				if (slipStatus == SlipStatus.Completed)
					defaultItem = item;
			}

			if (defaultItem != null)
				SelectedItem = defaultItem;
		}
   }
}
