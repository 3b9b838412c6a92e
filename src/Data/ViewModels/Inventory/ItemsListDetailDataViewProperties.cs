/*
 * Holds the item-list-detail report's view-level setting, GroupBy, which decides whether rows are
 * grouped by item or by location. Through ISerializable only GroupBy is written and read back,
 * under the GROUP_BY key. HasFilters and ResetFilters both treat Item as the default.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	[Serializable()]
	public class ItemsListDetailDataViewProperties : ReportDataViewProperties<RFItemsListDetailDataModel>, ISerializable
	{
		public const string GROUP_BY = "GroupBy";

		public ItemsListDetailDataViewProperties()
			: base()
		{
			
		}

		/// <summary>
		/// Deserializing constructor; it restores only GroupBy, using the same key that
		/// GetObjectData writes.
		/// </summary>
		public ItemsListDetailDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
		{
			GroupBy = (ItemGroupBy)oInfo.GetValue(GROUP_BY, typeof(ItemGroupBy));
		}

		void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
		{
			oInfo.AddValue(GROUP_BY, this.GroupBy);
		}

		public override void ResetFilters()
		{
			base.ResetFilters();
			this.GroupBy = ItemGroupBy.Item;
		}

		/// <summary>
		/// Ignores the base HasFilters and reports true only when grouping differs from Item.
		/// </summary>
		public override bool HasFilters
		{
			get
			{
				return GroupBy != ItemGroupBy.Item;
			}
		}

		private ItemGroupBy _groupBy;
		public ItemGroupBy GroupBy
		{
			get { return _groupBy; }
			set
			{
				if (_groupBy != value)
				{
					_groupBy = value;
				}
			}
		}
	}
}
