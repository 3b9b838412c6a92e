/*
 * Defines a processed-status ribbon combo box that is built the same way. OnInitialized adds an
 * item for Processed, Unprocessed and Both in that order, each labelled with localised text, and
 * then selects Both.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	/// <summary>
	/// Processed status filter item
	/// </summary>
	public class ProcessedStatusItem
	{
		public ProcessedStatus Status;
		public string Description;

		public override string ToString()
		{
			return Description;
		}
	}

	public class ProcessedStatusComboBox : RFRibbonComboBox
	{
		/// <summary>
		/// This combobox's selected Processed Status
		/// </summary>
		public ProcessedStatus SelectedValue
		{
			get
			{
				var item = GetSelectedItem<ProcessedStatusItem>();
				// With no selection the getter reports Both, the same value the control selects on
				// initialisation.
				return item != null ? item.Status : ProcessedStatus.Both;
			} 
			set
			{
				// Matching uses the first item whose Status equals the value. When none matches,
				// SelectedItem becomes null and the getter then reports Both.
				SelectedItem = GetItems<ProcessedStatusItem>().FirstOrDefault(item => item.Status == value);
			}
		}

		/// <summary>
		/// This list provide the items in the order of creation
		/// </summary>		
		private readonly IList<ProcessedStatus> _processedStatusList = new List<ProcessedStatus>
	    {
	        ProcessedStatus.Processed,
	        ProcessedStatus.Unprocessed,
	        ProcessedStatus.Both
	    };

		protected override void OnInitialized(System.EventArgs e)
		{
			base.OnInitialized(e);

			// Build up the Filters control
			ProcessedStatusItem defaultItem = null;
			foreach (ProcessedStatus t in _processedStatusList)
			{
				var item = new ProcessedStatusItem
				{
					Status = t,
					Description = RFLocalisationUtil.GetRFLocalisedText(t)
				};
				this.Items.Add(item);

				// Both is the third item, so the default is chosen by value during the loop rather
				// than by index 0.
				if (t == ProcessedStatus.Both)
					defaultItem = item;
			}

			if (defaultItem != null)
				SelectedItem = defaultItem;
		}
	}
}
