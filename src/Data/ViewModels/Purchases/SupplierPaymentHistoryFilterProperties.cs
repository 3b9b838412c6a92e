/*
 * Holds the supplier payment history filter settings as a view over a FilterProperties object from
 * the generic base. CardFilters and Identifier read and write that object's SupplierFilters and
 * Identifier. The filter group wraps its SupplierPaymentHistoryFilterGroup together with the
 * owning data view model. The data view model passes that object to the factory, so BuildFilters
 * adds no conditions of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	[Serializable()]
	public class SupplierPaymentHistoryFilterProperties : ReportFilterProperties<RFSupplierPaymentHistoryDataModel, RFSupplierPaymentHistoryFilterProperties>
	{
		private SupplierPaymentHistoryFilterGroup _filterGroup = null;
		/// <summary>
		/// Marked NonSerialized, so a deserialized instance has no view model reference.
		/// </summary>
		[NonSerialized()]
		private SupplierPaymentHistoryDataViewModel DataViewModel;

		public SupplierPaymentHistoryFilterProperties(SupplierPaymentHistoryDataViewModel dataViewModel)
		{
			DataViewModel = dataViewModel;
		}

		/// <summary>
		/// Only this constructor resets the filters; the other one just stores the view model.
		/// </summary>
		public SupplierPaymentHistoryFilterProperties()
		{
			ResetFilters();
		}

		public override void ResetFilters()
		{
			CardFilters = null;
			Identifier = string.Empty;
			this.SupplierPaymentHistoryFilterGroup.Reset();
		}

		/// <summary>
		/// Always true, so every row that comes back from the factory passes.
		/// </summary>
		protected override Expression<Func<RFSupplierPaymentHistoryDataModel, bool>> BuildFilters()
		{
			return PredicateBuilder.True<RFSupplierPaymentHistoryDataModel>();
		}

		#region Properties

		[ReportFilterProperty(ReportFilterType.Filter)]
		public IEnumerable<int> CardFilters { get { return FilterProperties.SupplierFilters; } set { FilterProperties.SupplierFilters = value; } }

		[ReportFilterProperty(ReportFilterType.Filter)]
		public string Identifier { get{ return FilterProperties.Identifier; } set { FilterProperties.Identifier = value; } }

		[ReportFilterProperty(ReportFilterType.CustomListFilter)]
		public SupplierPaymentHistoryFilterGroup SupplierPaymentHistoryFilterGroup
		{
			get
			{
				// Built once, on first access. If DataViewModel is still unset at that point, the
				// group is created with a null view model, as happens when ResetFilters runs from
				// the parameterless constructor.
				return _filterGroup ?? (_filterGroup = new SupplierPaymentHistoryFilterGroup(this.DataViewModel, this.FilterProperties.SupplierPaymentHistoryFilterGroup));
			}
		}

		#endregion

		#region IReportFilterProperties Members
		/// <summary>
		/// A string counts as set only when it is non-empty, an amount or session date only when it
		/// has a value, and an id list whenever it is non-null, even if empty.
		/// </summary>
		public override bool HasFilters
		{
			get
			{
				return CardFilters != null || !string.IsNullOrEmpty(Identifier)
						|| SupplierPaymentHistoryFilterGroup.CategoryFilters != null
					|| !string.IsNullOrEmpty(SupplierPaymentHistoryFilterGroup.IDFromFilter)
					|| !string.IsNullOrEmpty(SupplierPaymentHistoryFilterGroup.IDToFilter)
					|| !string.IsNullOrEmpty(SupplierPaymentHistoryFilterGroup.SupplierInvoiceNoFromFilter)
					|| !string.IsNullOrEmpty(SupplierPaymentHistoryFilterGroup.SupplierInvoiceNoToFilter)
					|| !string.IsNullOrEmpty(SupplierPaymentHistoryFilterGroup.POFromFilter)
					|| !string.IsNullOrEmpty(SupplierPaymentHistoryFilterGroup.POToFilter)
					|| !string.IsNullOrEmpty(SupplierPaymentHistoryFilterGroup.Memo)
					|| SupplierPaymentHistoryFilterGroup.AmountFromFilter.HasValue
					|| SupplierPaymentHistoryFilterGroup.AmountToFilter.HasValue
					|| SupplierPaymentHistoryFilterGroup.SessionDateFromFilter.HasValue
					|| SupplierPaymentHistoryFilterGroup.SessionDateToFilter.HasValue
					|| SupplierPaymentHistoryFilterGroup.CurrencyFilters != null
					|| SupplierPaymentHistoryFilterGroup.UserFilters != null;
			}
		}

		#endregion
	}
}
