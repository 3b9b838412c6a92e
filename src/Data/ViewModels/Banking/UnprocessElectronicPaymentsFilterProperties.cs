/*
 * Holds the filter settings for the unprocessed electronic payments report and turns them into one
 * predicate over RFUnprocessedElectronicPaymentsDataModel rows. Source journal and payment type
 * sit beside a lazily created group of range, list and text filters. The constructor and
 * ResetFilters apply the same defaults, BuildFilters ANDs a condition for each filter that is set,
 * and HasFilters reports whether anything differs from those defaults.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using VALNEVIK.Huxley.RF.Data.Models.Utilities;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
	using VALNEVIK.Huxley.RF.API.Core.ViewModels;
	using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

	[Serializable]
	public class UnprocessElectronicPaymentsFilterProperties : ReportFilterProperties<RFUnprocessedElectronicPaymentsDataModel>
	{
		[ReportFilterProperty(ReportFilterType.ValueType, "Source")]
		public int? SourceJournal
		{ get; set; }
		[ReportFilterProperty(ReportFilterType.ValueType, "PaymentType")]
		public int? PaymentType
		{ get; set; }

		private UnprocessElectronicPaymentFilterGroup _unprocessElectronicPaymentFilterGroup;

		[ReportFilterProperty(ReportFilterType.ComplexType)]
		public UnprocessElectronicPaymentFilterGroup UnprocessElectronicPaymentFilterGroup
		{
			get
			{
				if (_unprocessElectronicPaymentFilterGroup == null)
					_unprocessElectronicPaymentFilterGroup = new UnprocessElectronicPaymentFilterGroup();
				return _unprocessElectronicPaymentFilterGroup;
			}
		}

		/// <summary>
		/// These defaults, Cheque journal and Invalid payment type, must match what ResetFilters
		/// restores and what HasFilters treats as unset.
		/// </summary>
		public UnprocessElectronicPaymentsFilterProperties()
			: base()
		{
			SourceJournal = (int)JournalType.Cheque;
			PaymentType = (int)BusinessEventType.Invalid;
		}

		public override void ResetFilters()
		{
			SourceJournal = (int)JournalType.Cheque;
			PaymentType = (int)BusinessEventType.Invalid;
			this.UnprocessElectronicPaymentFilterGroup.Reset();
		}

		/// <summary>
		/// Starts from an always-true predicate, so with nothing set every row passes. The lambdas
		/// capture this object and read the group's fields when the expression is evaluated, not
		/// when it is built.
		/// </summary>
		protected override Expression<Func<RFUnprocessedElectronicPaymentsDataModel, bool>> BuildFilters()
		{
			var predicate = PredicateBuilder.True<RFUnprocessedElectronicPaymentsDataModel>();
			// A SourceJournal of -1, or any value at or above JournalType.General, adds no journal
			// condition.
			if (SourceJournal != null)
				if ((SourceJournal != -1) && (SourceJournal < (int)JournalType.General))
					predicate = predicate.And(x => x.JournalType == SourceJournal.Value);
			// The Invalid payment type adds no condition, so rows of any type pass.
			if (PaymentType != null && PaymentType != (int)BusinessEventType.Invalid)
					predicate = predicate.And(x => x.BusinessEventTypeID == PaymentType.Value);

			// Reads the field rather than the property so building filters never creates the
			// group; if it was never created, no group conditions apply.
			if (_unprocessElectronicPaymentFilterGroup != null)
			{
				if (_unprocessElectronicPaymentFilterGroup.IDFromFilter != null)
				{
					predicate = predicate.And(x => _unprocessElectronicPaymentFilterGroup.IDComparerFrom.CompareTo(x.ChequeNo) >= 0);
				}
				if (_unprocessElectronicPaymentFilterGroup.IDToFilter != null)
				{
					predicate = predicate.And(x => _unprocessElectronicPaymentFilterGroup.IDComparerTo.CompareTo(x.ChequeNo) <= 0);
				}
				// Whenever either session bound is set, rows with no SessionDate are excluded.
				if (_unprocessElectronicPaymentFilterGroup.SessionFromFilter.HasValue)
				{
					predicate = predicate.And(C => C.SessionDate.HasValue && C.SessionDate.Value >= _unprocessElectronicPaymentFilterGroup.SessionFromFilter.Value);
				}
				if (_unprocessElectronicPaymentFilterGroup.SessionToFilter.HasValue)
				{
					predicate = predicate.And(C => C.SessionDate.HasValue && C.SessionDate.Value <= _unprocessElectronicPaymentFilterGroup.SessionToFilter.Value);
				}
				// Amount bounds are inclusive: with AmountFrom 10 and AmountTo 50, rows of exactly
				// 10 and 50 both pass.
				if (_unprocessElectronicPaymentFilterGroup.AmountFromFilter.HasValue)
				{
					predicate = predicate.And(a => a.Amount >= _unprocessElectronicPaymentFilterGroup.AmountFromFilter.Value);
				}
				if (_unprocessElectronicPaymentFilterGroup.AmountToFilter.HasValue)
				{
					predicate = predicate.And(a => a.Amount <= _unprocessElectronicPaymentFilterGroup.AmountToFilter.Value);
				}
				// Card and job lists exclude rows whose id is null, and a non-null empty list
				// excludes every row.
				if (_unprocessElectronicPaymentFilterGroup.CardsFilter != null)
					predicate = predicate.And(x => x.CardId != null && _unprocessElectronicPaymentFilterGroup.CardsFilter.Contains(x.CardId.Value));
				if (_unprocessElectronicPaymentFilterGroup.JobsFilter != null)
					predicate = predicate.And(x => x.JobsID != null && _unprocessElectronicPaymentFilterGroup.JobsFilter.Contains(x.JobsID.Value));
				// A missing CategoryID is compared as 0, so uncategorised rows pass only when the
				// list contains 0.
				if (_unprocessElectronicPaymentFilterGroup.CategoriesFilter != null)
					predicate = predicate.And(x => _unprocessElectronicPaymentFilterGroup.CategoriesFilter.Contains(x.CategoryID.HasValue ? x.CategoryID.Value : 0));
				
				// Case-insensitive substring match on Memo only; rows with a null Memo always
				// pass.
				if (!string.IsNullOrEmpty(_unprocessElectronicPaymentFilterGroup.Memo_PayeeFilter))
					predicate = predicate.And(x => x.Memo != null ? x.Memo.ToUpper().Contains(_unprocessElectronicPaymentFilterGroup.Memo_PayeeFilter.ToUpper()) : true);
				// A null ForeignCurrencyId becomes 0 through GetValueOrDefault, so such rows pass
				// only when 0 is in the list.
				if (_unprocessElectronicPaymentFilterGroup.CurrencyFilter != null)
					predicate = predicate.And(x => _unprocessElectronicPaymentFilterGroup.CurrencyFilter.Contains(x.ForeignCurrencyId.GetValueOrDefault()));
			}

			return predicate;
		}

		/// <summary>
		/// Reading the group property here creates the group if it does not exist yet.
		/// </summary>
		public override bool HasFilters
		{
			get
			{
				return base.HasFilters ||
						this.SourceJournal != (int)JournalType.Cheque ||
						this.PaymentType != (int)BusinessEventType.Invalid ||
						!String.IsNullOrEmpty(this.UnprocessElectronicPaymentFilterGroup.IDFromFilter) ||
						!String.IsNullOrEmpty(this.UnprocessElectronicPaymentFilterGroup.IDToFilter) ||
						this.UnprocessElectronicPaymentFilterGroup.AmountFromFilter.HasValue ||
						this.UnprocessElectronicPaymentFilterGroup.AmountToFilter.HasValue ||
						this.UnprocessElectronicPaymentFilterGroup.CardsFilter != null ||
						this.UnprocessElectronicPaymentFilterGroup.JobsFilter != null ||
						this.UnprocessElectronicPaymentFilterGroup.CategoriesFilter != null ||
						this.UnprocessElectronicPaymentFilterGroup.Memo_PayeeFilter != null ||
						this.UnprocessElectronicPaymentFilterGroup.SessionFromFilter.HasValue ||
						this.UnprocessElectronicPaymentFilterGroup.SessionToFilter.HasValue ||
						this.UnprocessElectronicPaymentFilterGroup.UserIDFilter != null ||
						this.UnprocessElectronicPaymentFilterGroup.CurrencyFilter != null;
			}
		}
	}
}
