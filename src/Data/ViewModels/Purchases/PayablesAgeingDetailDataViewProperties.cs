/*
 * Serializable data view properties for the ageing detail report, adding nothing to the generic
 * payables base.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	[Serializable]
	public class PayablesAgeingDetailDataViewProperties : PayablesBaseDataViewProperties<RFPayablesAgeingDetailDataModel>
	{
	}
}
