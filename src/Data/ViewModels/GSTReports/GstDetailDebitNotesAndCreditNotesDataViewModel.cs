/*
 * Supplies the rows for the GST detail debit notes and credit notes report from the factory, using
 * only the filter's date range and period-13 option. Unlike the cash detail and accrual summary
 * views, it passes no tax code filter and leaves the base date range unchanged.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
	public class GstDetailDebitNotesAndCreditNotesDataViewModel : GstDetailDebitNotesAndCreditNotesBaseDataViewModel
	{
		public GstDetailDebitNotesAndCreditNotesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
      // ReSharper disable once UnusedVariable
			var sampling = PresumeReportIsSampling;
		}

		protected override IEnumerable<RFGstDetailDebitNotesAndCreditNotesDataModel> GetGstDetailDebitNotesAndCreditNotesDataModel()
		{
      // Tax code filters are not passed here, so they do not narrow the rows the factory returns.
      return RFDataViewModelFactory.GetGstDetailDebitNotesAndCreditNotesList(FilterProperties.DatedFrom, FilterProperties.DatedTo, FilterProperties.P13);
		}
	}
}
