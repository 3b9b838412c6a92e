/*
 * Sets IsUsingOriginalCurrency to one shared value on every model in a sequence, and does nothing
 * when the sequence itself is null.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.Utilities;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common
{
	public static class RFDataModelExtensions {
		public static void SetIsUsingOriginalCurrencyForEachDataModel<TDataModel>(this IEnumerable<TDataModel> modelList, bool isUsingOriginalCurrency) where TDataModel : RFDataModel
		{
			if(modelList != null)
			{
				modelList.ForEach(model => model.IsUsingOriginalCurrency = isUsingOriginalCurrency);
			}
		}
	}
}
