using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
   public class SubtotalByComboBox : RFRibbonComboBox
   {
       /// <summary>
		/// This combobox's selected Subtotal By value
		/// </summary>
        public SubtotalBy SelectedValue
       {
           get
           {
               var item = GetSelectedItem<SubtotalByFilterItem>();
               // Falls back to Total when nothing is selected or the selected item has been
               // removed.
               return item != null ? item.Type : SubtotalBy.Total;
           } 
           set
           {
               // If the value matches no item, for example one removed with SetItems, the
               // selection is cleared.
               SelectedItem = GetItems<SubtotalByFilterItem>().FirstOrDefault(item => item.Type == value);
           }
       }
		/// <summary>
		/// This function removes a group of subtotal by from the comboBox
		/// </summary>
		/// <param name="items">list of subtotal by items not to remove</param>
		public void SetItems(IList<SubtotalBy> items)
		{
			// Keeps only the types passed in and removes the rest. Types that are already gone are
			// skipped because RemoveItem ignores a missing item.
			foreach (SubtotalBy subtotalBy in _subtotalByList.Where(i => !items.Contains(i)))
				RemoveItem(subtotalBy);
		}

		/// <summary>
		/// This function removes subtotal by from the comboBox
		/// </summary>
		/// <param name="subtotalBy"></param>
		public void RemoveItem(SubtotalBy subtotalBy)
		{
			// Removes only the first item of that type; at most one item per type is ever created.
			var item = GetItems<SubtotalByFilterItem>().Where(i => i.Type == subtotalBy).FirstOrDefault();
			
			if (item != null)
				Items.Remove(item);
		}

		/// <summary>
		/// This list provide the items in the order of creation
		/// </summary>		
		private readonly IList<SubtotalBy> _subtotalByList = new List<SubtotalBy>
        {
            SubtotalBy.Customer,
            SubtotalBy.Employee,
            SubtotalBy.NonInvoice,
            SubtotalBy.Supplier,
            SubtotalBy.Total,
            SubtotalBy.Unspecified
        };

		protected override void OnInitialized(System.EventArgs e)
		{
			base.OnInitialized(e);

			// Build the Filters control
			SubtotalByFilterItem defaultItem = null;
			// All six types are added in list order, and Total is selected by default; it sits at
			// index 4, not 0.
			foreach(SubtotalBy t in _subtotalByList)
			{
				var item = new SubtotalByFilterItem
				{
					Type = t,
					Description = RFLocalisationUtil.GetRFLocalisedText(t)
				};
				this.Items.Add(item);

				if (t == SubtotalBy.Total)
					defaultItem = item;
			}

			if (defaultItem != null)
				SelectedItem = defaultItem;
		}
   }
}
