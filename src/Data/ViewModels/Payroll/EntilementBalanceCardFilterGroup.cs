/*
 * Holds the card-level filter values that EntitlementBalanceFilterProperties matches against each
 * balance row's employee: three custom-list descriptions and a string of identifier characters.
 * Each value is marked storable with the filter. Reset returns every value to an empty string,
 * which the filter treats as no filter.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	[Serializable]
	public class EntilementBalanceCardFilterGroup : ReportEnityFilterGroup<RFEntitlementBalanceDataModelBase>
	{
		[ReportFilterProperty(ReportFilterType.FilterStorable)]
		public string CustomListDesc1 { get; set; }

		[ReportFilterProperty(ReportFilterType.FilterStorable)]
		public string CustomListDesc2 { get; set; }

		[ReportFilterProperty(ReportFilterType.FilterStorable)]
		public string CustomListDesc3 { get; set; }

		/// <summary>
		/// Each character must appear in some card tag identifier of the row's employee.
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

		public override IEnumerable<RFEntitlementBalanceDataModelBase> SearchEntities()
		{
			return null;
		}

		public override IEnumerable<int> SearchEntityIds()
		{
			return null;
		}
	}
}
