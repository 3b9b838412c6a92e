/*
 * Defines the additional filters window of the supplier payment history report. The constructor
 * hands the data view model to the base window. DefineResultCommittingList builds a
 * ResultCommittingList that pairs each range, list and memo property of the payment history filter
 * group with a key from SupplierPaymentHistoryAdditionalFilterView.MappingKeys. Each pairing names
 * the group property through a lambda rather than a string.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.Data.Models.DataModels.PurchasesAndExpenses;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.Report.API.ItemGroups;
using VALNEVIK.Huxley.API.Core.Exceptions;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	/// <summary>
	/// Additional filters window of the supplier payment history report; the generic arguments tie
	/// it to that report's data view model and filter view.
	/// </summary>
	public class SupplierPaymentHistoryAdditionalFilters :
		AdditionalFiltersWindowViewModelBase<SupplierPaymentHistoryDataViewModel,
		SupplierPaymentHistoryAdditionalFilterView>
	{
		public SupplierPaymentHistoryAdditionalFilters(SupplierPaymentHistoryDataViewModel dvm) : base(dvm) { }

		/// <summary>
		/// Returns the object the base class holds, as a SupplierPaymentHistoryDataViewModel.
		/// </summary>
		protected SupplierPaymentHistoryDataViewModel DataViewModel
		{
			get { return base.DataViewModel; }
		}

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var resultsCommittingList = new ResultCommittingList();

			// One filter group instance is read here and passed to every Set call below, so all
			// registered fields target that same object.
			var origFilterProperties = DataViewModel.FilterPropertyProvider.SupplierPaymentHistoryFilterGroup;
			resultsCommittingList.Set(origFilterProperties, obj => obj.CategoryFilters, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.CategoryFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.IDFromFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.IDFromFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.IDToFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.IDToFilter);
			// The group's supplier invoice number bounds take the view keys named for payment
			// numbers.
			resultsCommittingList.Set(origFilterProperties, obj => obj.SupplierInvoiceNoFromFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.SupplierPaymentNoFromFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.SupplierInvoiceNoToFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.SupplierPaymentNoToFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.POFromFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.PoFromFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.POToFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.PoToFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.Memo, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.MemoFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.AmountFromFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.AmountFromFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.AmountToFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.AmountToFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.SessionDateFromFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.SessionDateFromFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.SessionDateToFilter, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.SessionDateToFilter);

			// The currency and user selections are lists rather than single values, yet they are
			// registered the same way as the scalar fields.
			resultsCommittingList.Set(origFilterProperties, obj => obj.CurrencyFilters, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.CurrencyFilter);
			resultsCommittingList.Set(origFilterProperties, obj => obj.UserFilters, SupplierPaymentHistoryAdditionalFilterView.MappingKeys.UserFilter);

			return resultsCommittingList;
		}
	}
}
