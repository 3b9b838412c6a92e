/*
 * Sets the report's year-range caption from the fiscal settings. The start is the month after the
 * last fiscal month, two financial years back, and the end is the last fiscal month of the current
 * financial year.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Categories;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts.Categories
{
	public partial class CategoriesHistoryView : ReportView
	{
		protected CategoriesHistoryDataViewModel DataViewModel
		{
			get { return base.DataViewModel as CategoriesHistoryDataViewModel; }
		}

		public CategoriesHistoryView()
		{
			InitializeComponent();
		}

		private static readonly Dictionary<int, string> _monthTextMap = new Dictionary<int, string>
		{
			{1, "January"},
			{2, "Febuary"},
			{3, "March"},
			{4, "April"},
			{5, "May"},
			{6, "June"},
			{7, "July"},
			{8, "August"},
			{9, "September"},
			{10, "October"},
			{11, "November"},
			{12, "December"},
			{13, "13th Period"}
		};
		#region Overrides of ReportView

		protected override void SetBaseReportFields()
		{
			var currentMonth = DataModelsService.RFDataViewModelFactory.LastFiscalMonth + 1;
			var startMonth = _monthTextMap[currentMonth > 12 ? currentMonth - 12 : currentMonth];
			// For example, LastFiscalMonth 6 gives currentMonth 7, so the range runs from July to
			// June; LastFiscalMonth 12 gives 13, so it runs from January to the 13th period.
			var endMonth = _monthTextMap[currentMonth > 12 ? currentMonth : currentMonth - 1];
			var startTitle = string.Format("{0} {1}", startMonth, DataModelsService.RFDataViewModelFactory.CurrentFinancialYear - 2);
			var endTitle = string.Format("{0} {1}", endMonth, DataModelsService.RFDataViewModelFactory.CurrentFinancialYear);
			SetReportYearRangeField(startTitle, endTitle);
		}

		#endregion
	}
}
