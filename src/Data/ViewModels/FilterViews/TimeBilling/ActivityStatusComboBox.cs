/*
 * Ribbon combo box for picking an activity status. OnInitialized adds one localised item per
 * status in _activityStatusList and selects All. SelectedValue maps between the selected item and
 * its ActivityStatus.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
	using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
	using VALNEVIK.Huxley.RF.Resources.Utilities;

	public class ActivityStatusComboBox : RFRibbonComboBox
	{
		private readonly IList<ActivityStatus> _activityStatusList = new List<ActivityStatus>()
				{
					ActivityStatus.All,
					ActivityStatus.Current,
					ActivityStatus.NotCurrent
				};

		#region Getters/Setters
		public ActivityStatus SelectedValue
		{
			get
			{
				var selectedItem = GetSelectedItem<ActivityStatusFilterItem>();
				// Reports All when no item is selected.
				return (selectedItem != null) ? selectedItem.Status : ActivityStatus.All;
			}

			// Selects the first item with a matching status. If none matches, SelectedItem becomes
			// null and the getter then returns All.
			set { SelectedItem = GetItems<ActivityStatusFilterItem>().Where(item => item.Status == value).FirstOrDefault(); }
		}
		#endregion Getters/Setters

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			ActivityStatusFilterItem selectedItem = null;

			foreach (var activityStatus in this._activityStatusList)
			{
				var filterItem = new ActivityStatusFilterItem { Status = activityStatus, Description = RFLocalisationUtil.GetRFLocalisedText(activityStatus) };
				Items.Add(filterItem);

				if (activityStatus == ActivityStatus.All)
				{
					selectedItem = filterItem;
				}
			}

			if (selectedItem != null)
			{
				SelectedItem = selectedItem;
			}
		}
	}
}
