/*
 * Ribbon combo box for picking an activity type. OnInitialized adds a localised
 * ActivityTypeFilterItem for All, Time and Other, in that order, and selects All.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
	using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
	using VALNEVIK.Huxley.RF.Resources.Utilities;

	public class ActivityTypeComboBox : RFRibbonComboBox
	{
		private readonly IList<ActivityType> _activityTypeList = new List<ActivityType>()
				{
					ActivityType.All,
					ActivityType.Time,
					ActivityType.Other
				};

		#region Getters/Setters
		public ActivityType SelectedValue
		{
			get
			{
				var selectedItem = GetSelectedItem<ActivityTypeFilterItem>();
				// Falls back to All when nothing is selected, including after the setter finds no
				// match.
				return (selectedItem != null) ? selectedItem.Type : ActivityType.All;
			}

			// Setting a type that no item holds clears the selection instead of throwing.
			set { SelectedItem = GetItems<ActivityTypeFilterItem>().Where(item => item.Type == value).FirstOrDefault(); }
		}
		#endregion Getters/Setters

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			ActivityTypeFilterItem selectedItem = null;

			foreach (var activityType in this._activityTypeList)
			{
				var filterItem = new ActivityTypeFilterItem { Type = activityType, Description = RFLocalisationUtil.GetRFLocalisedText(activityType) };
				Items.Add(filterItem);

				if (activityType == ActivityType.All)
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
