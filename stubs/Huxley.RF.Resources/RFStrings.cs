// Stand-in for the host's RF resources (VALNEVIK.Huxley.RF.Resources.Languages): the RFStrings string table.
namespace VALNEVIK.Huxley.RF.Resources.Languages
{
    /// <summary>Strongly typed string table; the stand-in holds no resources, so each string is its own key.</summary>
    public static class RFStrings
    {
        public static string All => nameof(All);
        public static string Cost_Centres => nameof(Cost_Centres);
        public static string DatedFrom => nameof(DatedFrom);
        public static string ErrMsg_DateMinMax => nameof(ErrMsg_DateMinMax);
        public static string ErrMsg_PreviousCurrentPayrollYear => nameof(ErrMsg_PreviousCurrentPayrollYear);
        public static string ErrMsg_SameFinancialYear => nameof(ErrMsg_SameFinancialYear);
        public static string ErrMsg_SamePayrollYear => nameof(ErrMsg_SamePayrollYear);
        public static string ErrMsg_SelectADateIsAfterStartDate => nameof(ErrMsg_SelectADateIsAfterStartDate);
        public static string Error => nameof(Error);
        public static string Footer_EmployeeTotal => nameof(Footer_EmployeeTotal);
        public static string FormDesignerRibbonWindow_WebRequestExceeded => nameof(FormDesignerRibbonWindow_WebRequestExceeded);
        public static string FormDesignerRibbonWindow_WebRequestExceeded_MessageCaption => nameof(FormDesignerRibbonWindow_WebRequestExceeded_MessageCaption);
        public static string GrossProfit => nameof(GrossProfit);
        public static string MessageBoxAlert_Close => nameof(MessageBoxAlert_Close);
        public static string Msg_EnterValidDate => nameof(Msg_EnterValidDate);
        public static string Msg_InvalidSevenPeriodDate => nameof(Msg_InvalidSevenPeriodDate);
        public static string NetProfit_Loss => nameof(NetProfit_Loss);
        public static string OperatingProfit => nameof(OperatingProfit);
        public static string Report_Text_NetAssets => nameof(Report_Text_NetAssets);
        public static string Report_Text_NotAvailable => nameof(Report_Text_NotAvailable);
        public static string Report_Total_Category => nameof(Report_Total_Category);
        public static string Report_Total_Employee => nameof(Report_Total_Employee);
        public static string Report_Total_Fund => nameof(Report_Total_Fund);
        public static string Selectedoo => nameof(Selectedoo);
        public static string Title_Account_LinkedAccounts => nameof(Title_Account_LinkedAccounts);
        public static string Title_BalanceSheet_Budget_Analysis => nameof(Title_BalanceSheet_Budget_Analysis);
        public static string Title_BalanceSheet_LastYear_Analysis => nameof(Title_BalanceSheet_LastYear_Analysis);
        public static string Title_ProfitAndLoss_Budget_Analysis => nameof(Title_ProfitAndLoss_Budget_Analysis);
        public static string Total => nameof(Total);
        public static string Warning => nameof(Warning);
    }
}
