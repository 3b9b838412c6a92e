/*
 * Defines a pay-frequency ribbon combo box whose items wrap a PayFrequency value with its
 * localised text. OnInitialized builds one item per entry of _payFrequencyList, in list order, and
 * selects the All item. SelectedValue translates between the selected item and the enum value.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	/// <summary>
	/// Pay Frequency combobox filter item
	/// </summary>
	public class PayFrequencyFilterItem
	{
		public PayFrequency Status;
		public string Description;

		/// <summary>
		/// The combo displays this text, so the localised description is what the user sees.
		/// </summary>
		public override string ToString()
		{
			return Description;
		}
	}

   public class PayFrequencyComboBox : RFRibbonComboBox
   {
       /// <summary>
		/// This combobox's selected Pay Frequency value
		/// </summary>
        public PayFrequency SelectedValue
       {
           get
           {
               var item = GetSelectedItem<PayFrequencyFilterItem>();
               // With no selection the getter returns All, so callers always get a value.
               return item != null ? item.Status : PayFrequency.All;
           } 
           set
           {
               // Picks the first item with that frequency, and a value with no item sets the
               // selection to null.
               SelectedItem = GetItems<PayFrequencyFilterItem>().FirstOrDefault(item => item.Status == value);
           }
        }

		/// <summary>
		/// This list provide the items in the order of creation
		/// </summary>		
		private readonly IList<PayFrequency> _payFrequencyList = new List<PayFrequency>
	    {
	        PayFrequency.All,
	        PayFrequency.Daily,
	        PayFrequency.Weekly,
	        PayFrequency.Fortnightly,
	        PayFrequency.SemiMonthly,
	        PayFrequency.Monthly
	    };

		protected override void OnInitialized(System.EventArgs e)
		{
			base.OnInitialized(e);

			// Build the Filters control
			PayFrequencyFilterItem defaultItem = null;
			foreach(PayFrequency t in _payFrequencyList)
			{
				var item = new PayFrequencyFilterItem
				{
					Status = t,
					Description = RFLocalisationUtil.GetRFLocalisedText(t)
				};
				this.Items.Add(item);

				if (t == PayFrequency.All)
					defaultItem = item;
			}

			if (defaultItem != null)
				SelectedItem = defaultItem;
		}
   }
}
