/*
 * Holds the card-level filter values that EmploymentDetailsFilterProperties reads when it builds
 * its predicate: three custom-list descriptions and a string of identifier characters. Each value
 * is marked storable with the report filter. Reset sets every value to an empty string, which the
 * predicate builder treats the same as an unset value.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	[Serializable]
	public class EmploymentDetailsCardFilterGroup : ReportEnityFilterGroup<RFEmploymentDetailsDataModel>
	{
		[ReportFilterProperty(ReportFilterType.FilterStorable)]
		public string CustomListDesc1 { get; set; }

		[ReportFilterProperty(ReportFilterType.FilterStorable)]
		public string CustomListDesc2 { get; set; }

		[ReportFilterProperty(ReportFilterType.FilterStorable)]
		public string CustomListDesc3 { get; set; }

		/// <summary>
		/// The predicate tests each character of this string on its own, not the string as a whole.
		/// </summary>
		[ReportFilterProperty(ReportFilterType.FilterStorable)]
		public string Identifiers { get; set; }

		public override void Reset()
		{
			CustomListDesc1 = string.Empty;
			CustomListDesc2 = string.Empty;
			CustomListDesc3 = string.Empty;
			Identifiers = string.Empty;
		}

		public override IEnumerable<RFEmploymentDetailsDataModel> SearchEntities()
		{
			return null;
		}

		public override IEnumerable<int> SearchEntityIds()
		{
			return null;
		}
	}
}
