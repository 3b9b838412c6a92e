/*
 * Holds GST filter values as public mutable fields. The card type and both dates are nullable.
 */
using System;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
	public class GstFilter
	{
		public CardType? SelectedCardType;
		public string Identifier;
		public string PostcodeFrom;
		public string PostcodeTo;
		public DateTime? LastContaceBefore;
		public DateTime? RecontantBy;
	}
}
