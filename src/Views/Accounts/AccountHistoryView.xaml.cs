using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	/// <summary>
	/// Interaction logic for AccountHistoryView.xaml
	/// </summary>
	// For convenience, I put a ViewModel with concrete type instead of the IDataViewModel so that
	// we don't have to cast it later on.
	public partial class AccountHistoryView : ReportView
	{
		protected AccountHistoryDataViewModel DataViewModel
		{
			get { return base.DataViewModel as AccountHistoryDataViewModel; }
		}

		public AccountHistoryView()
		{
			InitializeComponent();
		}
		protected override void SetBaseReportFields()
		{
			// Keys run 1 to 13, so LastFiscalMonth + 1 stays a valid key. For example,
			// LastFiscalMonth 6 gives 7: the range starts in July and ends in June.
			var subDateMonth = RFDataViewModelFactory.LastFiscalMonth + 1;
			var beginMonthText = MonthTextMap[subDateMonth > 12 ? subDateMonth - 12 : subDateMonth];
			var endMonthText = MonthTextMap[subDateMonth > 12 ? subDateMonth : subDateMonth - 1];
			// The range covers three fiscal years: it starts two years before
			// DataViewModel.FiscalYear and ends in it.
			string srtYearRange = beginMonthText + ' ' + (DataViewModel.FiscalYear - 2),
			       endYearRange = endMonthText + ' ' + (DataViewModel.FiscalYear);
			SetReportYearRangeField(srtYearRange, endYearRange);
		}
		/// <summary>
		/// Key 13 holds the extra period, which can be reached when LastFiscalMonth is 12.
		/// </summary>
		private static readonly Dictionary<int, string> MonthTextMap = new Dictionary<int, string>
			{
				{1, "January"},
				{2, "February"},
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
				{13, "13th Period"},
			};
	}
}
