/*
 * Concrete item analyse-sales filter properties that bind the item data model to the report API's
 * RfItemAnalyseSalesFilterProperties type.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	[Serializable]
	public class ItemAnalyseSalesFilterProperties : NewItemAnalyseSalesBaseFilterProperties<RFItemAnalyseSalesDataModel,VALNEVIK.Huxley.Report.API.FilterProperties.Sales.RfItemAnalyseSalesFilterProperties>
	{
		/// <summary>
		/// Returns an always-true predicate, so this class excludes no row through an in-memory
		/// filter.
		/// </summary>
		protected override Expression<Func<RFItemAnalyseSalesDataModel, bool>> BuildFilters()
		{
			return PredicateBuilder.True<RFItemAnalyseSalesDataModel>();
		}
	}
}
