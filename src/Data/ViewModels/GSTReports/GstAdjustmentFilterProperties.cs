/*
 * Holds the filter settings for the GST adjustment report and turns them into a LINQ predicate
 * over RFGstAdjustmentDataModel rows. The parameterless constructor sets the date range from the
 * first of the current month to now, then puts the other filters to their defaults through
 * ResetFilters. The serialization constructor and GetObjectData read and write the same string
 * keys, so a saved filter comes back with the same values. BuildFilters starts from an always-true
 * predicate and ANDs one clause per active filter. Changes to the two tax-inclusion flags raise
 * TaxInclusionChanged, and card filter requerying is handed to GstHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.Utilities;

using System.Runtime.Serialization;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.GstSalesTax;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
	[Serializable]
  public class GstAdjustmentFilterProperties : ReportFilterProperties<RFGstAdjustmentDataModel>, IGstBaseFilterProperties, ISerializable
	{
		/// <summary>
		/// The backing fields start true, the same value ResetFilters assigns, so the ResetFilters
		/// call in the constructor sees no change and raises no TaxInclusionChanged event.
		/// </summary>
		private bool _SaleValuesIncludeTax = true;
		private bool _PurchaseValuesIncludeTax = true;

		public GstAdjustmentFilterProperties()
		{
			DatedTo = DateUtility.NowForClient();
			DatedFrom = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
			
			ResetFilters();
		}

		/// <summary>
		/// Each key read here is written by GetObjectData; GetValue throws SerializationException
		/// if a key is absent from the stream. The tax flags go straight into the backing fields,
		/// so restoring them raises no event.
		/// </summary>
		public GstAdjustmentFilterProperties(SerializationInfo oInfo, StreamingContext oContext)
		{
			DatedFrom = (DateTime)oInfo.GetValue("FROMDATE", typeof(DateTime));
			DatedTo = (DateTime)oInfo.GetValue("TODATE", typeof(DateTime));
			P13 = (Period13Options)oInfo.GetValue("P13", typeof(Period13Options));
			TaxCodeFilters = (IEnumerable<int>)oInfo.GetValue("TaxCodeFilters", typeof(IEnumerable<int>));
			CardFilters = (IEnumerable<int>)oInfo.GetValue("CardFilters", typeof(IEnumerable<int>));
			SelectedCardType = (CardType?)oInfo.GetValue("SelectedCardType", typeof(CardType?));
			Identifiers = (string)oInfo.GetValue("Identifiers", typeof(string));
			PostcodeFrom = (string)oInfo.GetValue("PostcodeFrom", typeof(string));
			PostcodeTo = (string)oInfo.GetValue("PostcodeTo", typeof(string));
			LastContactBefore = (DateTime?)oInfo.GetValue("LastContactBefore", typeof(DateTime?));
			RecontactBy = (DateTime?)oInfo.GetValue("RecontactBy", typeof(DateTime?));
			CollectedPaid = (GstCollectedPaidTypes)oInfo.GetValue("CollectedPaid", typeof(GstCollectedPaidTypes));
			IncludeZeroBalances = (bool)oInfo.GetValue("IncludeZeroBalances", typeof(bool));
			_SaleValuesIncludeTax = (bool)oInfo.GetValue("SaleValuesIncludeTax", typeof(bool));
			_PurchaseValuesIncludeTax = (bool)oInfo.GetValue("PurchaseValuesIncludeTax", typeof(bool));
		}

		public event EventHandler<TaxInclusionChangedEventArgs> TaxInclusionChanged;

		/// <summary>
		/// The dated range is left as it is; only the filters are reset. Setting the tax flags
		/// through their properties raises TaxInclusionChanged for any flag that was false.
		/// </summary>
		public override void ResetFilters()
		{
			TaxCodeFilters = null;
			P13 = Period13Options.Period13Off;
			SelectedCardType = null;
			Identifiers = null;
			PostcodeFrom = null;
			PostcodeTo = null;
			LastContactBefore = null;
			RecontactBy = null;
			CardFilters = null;
			CollectedPaid = GstCollectedPaidTypes.All;
			IncludeZeroBalances = false;
			SaleValuesIncludeTax = true;
			PurchaseValuesIncludeTax = true;
			CurrencyFilter = null;
		}

		/// <summary>
		/// True when any filter differs from the value ResetFilters gives it, for example
		/// CollectedPaid set to TaxPaid. The card text and date fields count only through
		/// HasCardFilters, and the date range never counts.
		/// </summary>
		public override bool HasFilters
		{
			get { return TaxCodeFilters != null
									|| P13 != Period13Options.Period13Off
									|| CardFilters != null
									|| CollectedPaid != GstCollectedPaidTypes.All
									|| IncludeZeroBalances
									|| !SaleValuesIncludeTax
									|| !PurchaseValuesIncludeTax
									|| HasCardFilters
									|| CurrencyFilter != null; }
		}
		
		public bool HasCardFilters
		{
			get { return SelectedCardType.HasValue || HasCardFilters2ndLevel; }
		}
		
		/// <summary>
		/// True when any card detail below the card type is set: a non-blank identifier or postcode
		/// bound, or either contact date.
		/// </summary>
		public bool HasCardFilters2ndLevel
		{
			get { return !Identifiers.IsBlank()
									|| !PostcodeFrom.IsBlank()
									|| !PostcodeTo.IsBlank()
									|| LastContactBefore != null
									|| RecontactBy != null; }
		}

		[ReportFilterProperty(ReportFilterType.Auto)]
		public IEnumerable<int> TaxCodeFilters { get; set; }

		[ReportFilterProperty(ReportFilterType.Auto)]
		public IEnumerable<int> CardFilters { get; set; }

		[ReportFilterProperty(ReportFilterType.Auto)]
		public CardType? SelectedCardType { get; set; }

		[ReportFilterProperty(ReportFilterType.Auto)]
		public string Identifiers { get; set; }

		[ReportFilterProperty(ReportFilterType.Auto)]
		public string PostcodeFrom { get; set; }

		[ReportFilterProperty(ReportFilterType.Auto)]
		public string PostcodeTo { get; set; }

		[ReportFilterProperty(ReportFilterType.Auto)]
		public DateTime? LastContactBefore { get; set; }

		[ReportFilterProperty(ReportFilterType.Auto)]
		public DateTime? RecontactBy { get; set; }

		[ReportFilterProperty(ReportFilterType.Auto)]
		public GstCollectedPaidTypes CollectedPaid { get; set; }

		[ReportFilterProperty(ReportFilterType.Lookup)]
		public IEnumerable<int> CurrencyFilter { get; set; }

		public bool IncludeZeroBalances { get; set; }
		
		/// <summary>
		/// Assigning the current value returns early, so the event fires only on a real change,
		/// e.g. true to false raises it once with SaleValue and false.
		/// </summary>
		public bool SaleValuesIncludeTax
		{
			get { return _SaleValuesIncludeTax; }
			set
			{
				if (_SaleValuesIncludeTax == value) {
					return;
				}

				_SaleValuesIncludeTax = value;

				RaiseTaxInclusionChanged(TaxInclusionTypes.SaleValue, _SaleValuesIncludeTax);
			}
		}

		public bool PurchaseValuesIncludeTax
		{
			get { return _PurchaseValuesIncludeTax; }
			set
			{
				if (_PurchaseValuesIncludeTax == value) {
					return;
				}

				_PurchaseValuesIncludeTax = value;

				RaiseTaxInclusionChanged(TaxInclusionTypes.PurchaseValue, _PurchaseValuesIncludeTax);
			}
		}

		/// <summary>
		/// A new GstFilter is built on every read, so changes made to the returned object do not
		/// flow back into these properties.
		/// </summary>
		public GstFilter GstFilter
		{
			get
			{
				return new GstFilter
				{
					SelectedCardType = SelectedCardType,
					Identifier = Identifiers,
					PostcodeFrom = PostcodeFrom,
					PostcodeTo = PostcodeTo,
					LastContaceBefore = LastContactBefore,
					RecontantBy = RecontactBy
				};
			}
		}

		/// <summary>
		/// The lambdas capture this, so the filter lists are read when the predicate runs, not when
		/// it is built; an unset filter adds no clause.
		/// </summary>
		protected override Expression<Func<RFGstAdjustmentDataModel, bool>> BuildFilters()
		{
			Expression<Func<RFGstAdjustmentDataModel, bool>> filters = PredicateBuilder.True<RFGstAdjustmentDataModel>();

			if (TaxCodeFilters != null)
			{
				filters = filters.And(a => TaxCodeFilters.Contains(a.TaxId));
			}

			if (CardFilters != null)
			{
				// A row with no CardId is compared as card 0, so it is kept only if the list
				// contains 0.
				filters = filters.And(a => CardFilters.Contains(a.GSTDetail.CardId.GetValueOrDefault(0)));
			}

			// All, and any other value, adds no clause.
			switch (CollectedPaid)
			{
				case GstCollectedPaidTypes.TaxCollected:
					filters = filters.And(a => a.GSTDetail.TaxCollected != null);
					break;

				case GstCollectedPaidTypes.TaxPaid:
					filters = filters.And(a => a.GSTDetail.TaxPaid != null);
					break;

				default:
					break;
			}

			// A row passes if any of the four amounts is non-zero, nulls counting as 0: SaleValue
			// null, PurchaseValue 0, TaxCollected null and TaxPaid 5 is kept, while all nulls and
			// zeros are dropped.
			if (!IncludeZeroBalances)
			{
			  filters = filters.And(a =>
				a.GSTDetail.SaleValue.GetValueOrDefault(0) != 0
				|| a.GSTDetail.PurchaseValue.GetValueOrDefault(0) != 0
				|| a.GSTDetail.TaxCollected.GetValueOrDefault(0) != 0
				|| a.GSTDetail.TaxPaid.GetValueOrDefault(0) != 0);
			}

			if (CurrencyFilter != null)
			{
				// Once a currency filter is set, rows with no currency are excluded.
				filters = filters.And(a => a.GSTDetail.Currency != null && CurrencyFilter.Contains(a.GSTDetail.Currency.Id));
			}

			return filters;
		}

		/// <summary>
		/// Returns whether any handler was invoked; with no subscribers it returns false and
		/// creates no event args.
		/// </summary>
		protected bool RaiseTaxInclusionChanged(TaxInclusionTypes taxInclusionType, bool includeTax)
		{
			if (TaxInclusionChanged == null)
			{
				return false;
			}

			var eventArgs = new TaxInclusionChangedEventArgs(taxInclusionType, includeTax);
			TaxInclusionChanged(this, eventArgs);
			return true;
		}

		/// <summary>
		/// The key names must match those read by the serialization constructor.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("FROMDATE", DatedFrom);
			info.AddValue("TODATE", DatedTo);
			info.AddValue("P13", P13);
			info.AddValue("TaxCodeFilters", TaxCodeFilters);

			// if cardFilters is an enumerable<int>, it won't serialize correctly.
			if (CardFilters != null)
			{
				// The property itself is replaced by the list copy, so serializing also changes
				// CardFilters on this object to a List<int>.
				CardFilters = new List<int>(CardFilters);
			}

			info.AddValue("CardFilters", CardFilters);
			info.AddValue("SelectedCardType", SelectedCardType);
			info.AddValue("Identifiers", Identifiers);
			info.AddValue("PostcodeFrom", PostcodeFrom);
			info.AddValue("PostcodeTo", PostcodeTo);
			info.AddValue("LastContactBefore", LastContactBefore);
			info.AddValue("RecontactBy", RecontactBy);
			
			info.AddValue("CollectedPaid", CollectedPaid);
			info.AddValue("IncludeZeroBalances", IncludeZeroBalances);
			info.AddValue("SaleValuesIncludeTax", SaleValuesIncludeTax);
			info.AddValue("PurchaseValuesIncludeTax", PurchaseValuesIncludeTax);
		}

		public DateTime DatedFrom { get; set; }
		public DateTime DatedTo { get; set; }
		public Period13Options P13 { get; set; }

		public void RequeryCardFilters()
		{
			// Passes false, marking the requery as not caused by a card type change.
			RequeryCardFilters(false);
		}

		public void RequeryCardFilters(bool isTriggeredByCardType)
		{
			// Hands this whole object to the GstHelper singleton, which does the requery.
			GstHelper.Instance.RequeryCardFilters(isTriggeredByCardType, this);
		}
	}
}
