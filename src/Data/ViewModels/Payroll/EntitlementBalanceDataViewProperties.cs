/*
 * Holds the serializable view settings for entitlement balance reports. The summary view model
 * reads DisplayBy after each regeneration: Employee labels rows with the entitlement category
 * name, and any other mode labels them with the employee card name.
 */
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	/// <summary>
	/// Entitlement balance view properties
	/// </summary>
	[Serializable]
	public class EntitlementBalanceDataViewProperties : ReportDataViewProperties<RFEntitlementBalanceDataModelBase>
	{
		private EntitlementBalanceDataViewDisplayBy _displayBy;

		public EntitlementBalanceDataViewDisplayBy DisplayBy
		{
			get
			{
				return _displayBy;
			}
			set
			{
				_displayBy = value;
			}
		}
	}
}
