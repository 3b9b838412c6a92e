/*
 * Renders a categories activity detail report. The constructor wires each group-footer control's
 * Calc event to a handler that writes footer text from the CollectionViewGroup it closes: either
 * Debit or Credit totals summed across nested subgroups, or an account or category label.
 * SetBaseReportFields fills the header date range from the view model's filter and sets the
 * period-13 asterisk note. IsCellDrilldownEnable decides per column and per row whether a cell is
 * clickable. When a data-record click arrives, OnReportDrilldown applies the same column tests and
 * opens either the category window or the row's business event view.
 */
using System.Linq;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.General;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Presentation.Services;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.Decorators;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Categories;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Entities.ListAccess;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.API.Common.BusinessUnit.Preferences;
using VALNEVIK.Huxley.Report.API;

namespace VALNEVIK.Huxley.RF.Reports.Views.Categories
{
  /// <summary>
  /// Interaction logic for CategoriesActivityDetailView.xaml
  /// </summary>
  public partial class CategoriesActivityDetailView : ReportView
  {
    public CategoriesActivityDetailView()
    {
      InitializeComponent();

      // Each footer control raises Calc with its group, and the handlers below write the result
      // into e.CalculationOutput. The plain totals and the net-activity totals use the same
      // summing routines, so for a given group both show the same figure.
      totalDebit.Calc += totalDebit_Calc;
      totalCredit.Calc += totalCredit_Calc;
      totalNetActivityDebit.Calc += totalNetActivityDebit_Calc;
      totalNetActivityCredit.Calc += totalNetActivityCredit_Calc;
      CategoriesRender.Calc += CategoriesRender_Calc;
      AccountRender.Calc += AccountRender_Calc;
    }

    #region Functions and events for calculated column

    /// <summary>
    /// Totals Credit over a group by recursion. Nested CollectionViewGroup items are summed by
    /// calling this method again, RFCategoriesActivityDetailDataModel rows are added directly, and
    /// any other item type is ignored. Example: a subgroup with credits 10 and 5 plus a row with
    /// credit 2 gives 17. A null or empty group gives zero.
    /// </summary>
    private decimal SumCredit(CollectionViewGroup group)
    {
      if( group == null || group.Items.Count == 0 ) return decimal.Zero;

      decimal totalAmt = 0;

      foreach( object item in group.Items )
      {
        if( item is CollectionViewGroup )
        {
          totalAmt += SumCredit(item as CollectionViewGroup);
        }
        else if( item is RFCategoriesActivityDetailDataModel )
        {
          totalAmt += (item as RFCategoriesActivityDetailDataModel).Credit;
        }
      }

      return totalAmt;
    }

    /// <summary>
    /// Counterpart of SumCredit for the Debit field. It recurses the same way, skips other item
    /// types and returns zero for a null or empty group.
    /// </summary>
    private decimal SumDebit(CollectionViewGroup group)
    {
      if( group == null || group.Items.Count == 0 ) return decimal.Zero;

      decimal totalAmt = 0;

      foreach( object item in group.Items )
      {
        if( item is CollectionViewGroup )
        {
          totalAmt += SumDebit(item as CollectionViewGroup);
        }
        else if( item is RFCategoriesActivityDetailDataModel )
        {
          totalAmt += (item as RFCategoriesActivityDetailDataModel).Debit;
        }
      }

      return totalAmt;
    }

    /// <summary>
    /// Walks the group depth-first and overwrites the result at every row, so the returned text
    /// comes from the last row reached: DisplayAccountNumber, a space, then AccountName. A null or
    /// empty group, or one with no data rows, gives an empty string.
    /// </summary>
    private string GetGroupingAccountName(CollectionViewGroup group)
    {
      if( group == null || group.Items.Count == 0 ) return string.Empty;

      string accountName = string.Empty;

      foreach( object item in group.Items )
      {
        if( item is CollectionViewGroup )
        {
          accountName = GetGroupingAccountName(item as CollectionViewGroup);
        }
        else if( item is RFCategoriesActivityDetailDataModel )
        {
          accountName = (item as RFCategoriesActivityDetailDataModel).DisplayAccountNumber + " " +
            (item as RFCategoriesActivityDetailDataModel).AccountName;
        }
      }

      return accountName;
    }

    private void AccountRender_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // Footer label for an account group: the account text followed by spaces and the
      // net-activity caption.
      e.CalculationOutput = GetGroupingAccountName(e.Group) + "     Net Activity: ";
    }

    public void CategoriesRender_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // Set before the guard so that a null or empty group yields a blank label.
      e.CalculationOutput = string.Empty;

      if( e.Group == null || e.Group.Items.Count == 0 ) return;

      // Only the first row is read, and its category number and name label the whole group. The
      // Cast expects every item in the group to be a data row; nested subgroups here would fail
      // the cast.
      var data = e.Group.Items.Cast<RFCategoriesActivityDetailDataModel>().FirstOrDefault();
      e.CalculationOutput = data.CategoryNumber + " " + data.CategoryName + "     Total : ";
    }

    private void totalNetActivityCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // Net-activity credit for the group, including rows in nested subgroups, formatted by
      // FormatCurrency.
      e.CalculationOutput = SumCredit(e.Group).FormatCurrency();
    }

    private void totalNetActivityDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // Net-activity debit for the group, including rows in nested subgroups.
      e.CalculationOutput = SumDebit(e.Group).FormatCurrency();
    }

    private void totalCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // Credit total for the group, computed the same way as the net-activity credit.
      e.CalculationOutput = SumCredit(e.Group).FormatCurrency();
    }

    private void totalDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // Debit total for the group, computed the same way as the net-activity debit.
      e.CalculationOutput = SumDebit(e.Group).FormatCurrency();
    }

    #endregion

    protected override void SetBaseReportFields()
    {
      // Runs only when the bound model is this report's view model; otherwise the base header
      // fields are left untouched.
      if( DataViewModel != null && DataViewModel is CategoriesActivityDetailDataViewModel )
      {
        ReportDateRangeField.Visibility = Visibility.Visible;
        var viewModel = DataViewModel as CategoriesActivityDetailDataViewModel;
        // A missing bound becomes an empty string. A filter with only From set therefore renders
        // as the From date, then " To ", then nothing.
        var dateFrom = viewModel.DateRangeFilter.From.HasValue ? viewModel.DateRangeFilter.From.Value.ToShortDateString() : string.Empty;
        var dateTo = viewModel.DateRangeFilter.To.HasValue ? viewModel.DateRangeFilter.To.Value.ToShortDateString() : string.Empty;
        ReportDateRangeField.Text = string.Format("{0} To {1}", dateFrom, dateTo);
        // Passes the view model's period-13 flag so the base view can show or hide its asterisk
        // note.
        SetPeriod13AsteriskNote(viewModel.Has13PeriodTransaction);
      }
    }

    /// <summary>
    /// Returns whether a cell is drawn as clickable. A model that is not an activity row, and any
    /// column outside the list (the default branch), are never clickable. For listed columns, text
    /// and start/finish date cells are disabled when empty or missing. Debit, Credit,
    /// PercentageComplete, JobStatus, IsTrackingReimbursements, TaxAmount and Terms are disabled in
    /// every row. DueDate, PromisedDate and ReconciledDate are disabled when they hold a value.
    /// TaxCode matches no clause, so it is always enabled.
    /// </summary>
    protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
    {
      var mDataModel = dataModel as RFCategoriesActivityDetailDataModel;
      if( mDataModel == null ) return false;

      switch( columnName )
      {
        case "CategoryNumber":
        case "AllocationMemo":
        case "JobDescription":
        case "LinkedCustomer":
        case "ReconciledDate":
        case "Identifier":
        case "JobContact":
        case "FinishDate":
        case "JobManager":
        case "Source":
        case "Credit":
        case "Memo":
        case "Date":
        case "Debit":
        case "Terms":
        case "CategoryName":
        case "InvoicesOrPO":
        case "PromisedDate":
        case "CategoryDescription":
        case "JobIdentifier":
        case "SubJobIdentifier":
        case "JobName":
        case "TaxCode":
        case "DueDate":
        case "PercentageComplete":
        case "StartDate":
        case "JobStatus":
        case "TaxAmount":
        case "IsTrackingReimbursements":
        case "CardName":
        case "Currency":
        case "Comments":
        case "Salesman":
        case "Description":
          {
            // Because && binds tighter than ||, each clause pairs one column name with its own
            // value test. Example: for "Memo" with Memo empty, that clause matches and the method
            // returns false. With Memo set, no clause matches and it returns true.
            if( columnName == "CategoryNumber" && string.IsNullOrEmpty(mDataModel.CategoryNumber) ||
                columnName == "Identifier" && string.IsNullOrEmpty(mDataModel.Identifier) ||
                columnName == "Source" && string.IsNullOrEmpty(mDataModel.Source) ||
                columnName == "Memo" && string.IsNullOrEmpty(mDataModel.Memo) ||
                columnName == "Date" && !mDataModel.Date.HasValue ||
                columnName == "Debit" || columnName == "Credit" ||
                columnName == "CategoryName" && string.IsNullOrEmpty(mDataModel.CategoryName) ||
                columnName == "CategoryDescription" && string.IsNullOrEmpty(mDataModel.CategoryDescription) ||
                columnName == "AllocationMemo" && string.IsNullOrEmpty(mDataModel.AllocationMemo) ||
                columnName == "JobIdentifier" && string.IsNullOrEmpty(mDataModel.JobIdentifier) ||
                columnName == "SubJobIdentifier" && string.IsNullOrEmpty(mDataModel.SubJobIdentifier) ||
                columnName == "JobName" && string.IsNullOrEmpty(mDataModel.JobName) ||
                columnName == "JobDescription" && string.IsNullOrEmpty(mDataModel.JobDescription) ||
                columnName == "JobContact" && string.IsNullOrEmpty(mDataModel.JobContact) ||
                columnName == "PercentageComplete" ||
                columnName == "StartDate" && !mDataModel.StartDate.HasValue ||
                columnName == "FinishDate" && !mDataModel.FinishDate.HasValue ||
                columnName == "JobManager" && string.IsNullOrEmpty(mDataModel.JobManager) ||
                columnName == "LinkedCustomer" && string.IsNullOrEmpty(mDataModel.LinkedCustomer) ||
                columnName == "JobStatus" ||
                columnName == "IsTrackingReimbursements" ||
                columnName == "CardName" && string.IsNullOrEmpty(mDataModel.CardName) ||
                columnName == "Currency" && string.IsNullOrEmpty(mDataModel.Currency) ||
                columnName == "Description" && string.IsNullOrEmpty(mDataModel.Description) ||
                columnName == "TaxAmount" ||
                columnName == "InvoicesOrPO" && string.IsNullOrEmpty(mDataModel.InvoicesOrPO) ||
                columnName == "Terms" ||
                columnName == "Comments" && string.IsNullOrEmpty(mDataModel.Comments) ||
                columnName == "DueDate" && mDataModel.DueDate.HasValue ||
                columnName == "PromisedDate" && mDataModel.PromisedDate.HasValue ||
                columnName == "Salesman" && string.IsNullOrEmpty(mDataModel.Salesman) ||
                columnName == "ReconciledDate" && mDataModel.ReconciledDate.HasValue)
              return false;
            else
              return true;
          }
        default:
          return false;
      }
    }

    /// <summary>
    /// Acts only on data-record drilldowns; other drilldown types do nothing.
    /// GetDrilldownCellDetails resolves the clicked column and row, and the method returns early
    /// when that lookup fails.
    /// </summary>
    internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
    {
      if( drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
          drillDownArgs is ReportDataRecordDrilldownEventArgs )
      {
        RFCategoriesActivityDetailDataModel mDataModel;
        string column;

        if( GetDrilldownCellDetails<RFCategoriesActivityDetailDataModel>(drillDownArgs, out column, out mDataModel) == false ) return;

        // BusinessEventTypeID may be null. Its .Value is read only where the source transaction
        // is opened, so category clicks do not depend on it.
        var businessEventTypeID = mDataModel.BusinessEventTypeID;

        // Columns listed in neither case do nothing.
        switch( column )
        {
          // Category columns open the category window for the row, unless the clicked cell's own
          // value is empty.
          case "CategoryNumber":
          case "CategoryName":
          case "CategoryDescription":
            {
              //Category drilldown
              if( column == "CategoryNumber" && string.IsNullOrEmpty(mDataModel.CategoryNumber) ||
                  column == "CategoryName" && string.IsNullOrEmpty(mDataModel.CategoryName) ||
                  column == "CategoryDescription" && string.IsNullOrEmpty(mDataModel.CategoryDescription)) return;
              // Opens the category entity by the row's CategoryID in view mode.
              VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.Category, typeof(VALNEVIK.Huxley.API.Entities.ICategory), mDataModel.CategoryID, EditMode.View, null);
              break;
            }
          case "AllocationMemo":
          case "JobDescription":
          case "LinkedCustomer":
          case "ReconciledDate":
          case "InvoicesOrPO":
          case "PromisedDate":
          case "Identifier":
          case "JobContact":
          case "FinishDate":
          case "JobManager":
          case "Source":
          case "Credit":
          case "Memo":
          case "Date":
          case "Debit":
          case "Terms":
          case "JobIdentifier":
          case "SubJobIdentifier":
          case "JobName":
          case "TaxCode":
          case "DueDate":
          case "PercentageComplete":
          case "StartDate":
          case "JobStatus":
          case "TaxAmount":
          case "IsTrackingReimbursements":
          case "CardName":
          case "Currency":
          case "Comments":
          case "Salesman":
          case "Description":
            {
              // For these columns the tests match IsCellDrilldownEnable's, so a click on a cell
              // that method disables returns without opening anything. The category columns are
              // handled in the case above.
              if( column == "Identifier" && string.IsNullOrEmpty(mDataModel.Identifier) ||
                  column == "Source" && string.IsNullOrEmpty(mDataModel.Source) ||
                  column == "Memo" && string.IsNullOrEmpty(mDataModel.Memo) ||
                  column == "Date" && !mDataModel.Date.HasValue ||
                  column == "Debit" || column == "Credit" ||
                  column == "AllocationMemo" && string.IsNullOrEmpty(mDataModel.AllocationMemo) ||
                  column == "JobIdentifier" && string.IsNullOrEmpty(mDataModel.JobIdentifier) ||
                  column == "SubJobIdentifier" && string.IsNullOrEmpty(mDataModel.SubJobIdentifier) ||
                  column == "JobName" && string.IsNullOrEmpty(mDataModel.JobName) ||
                  column == "JobDescription" && string.IsNullOrEmpty(mDataModel.JobDescription) ||
                  column == "JobContact" && string.IsNullOrEmpty(mDataModel.JobContact) ||
                  column == "PercentageComplete" ||
                  column == "StartDate" && !mDataModel.StartDate.HasValue ||
                  column == "FinishDate" && !mDataModel.FinishDate.HasValue ||
                  column == "JobManager" && string.IsNullOrEmpty(mDataModel.JobManager) ||
                  column == "LinkedCustomer" && string.IsNullOrEmpty(mDataModel.LinkedCustomer) ||
                  column == "JobStatus" ||
                  column == "IsTrackingReimbursements" ||
                  column == "CardName" && string.IsNullOrEmpty(mDataModel.CardName) ||
                  column == "Currency" && string.IsNullOrEmpty(mDataModel.Currency) ||
                  column == "Description" && string.IsNullOrEmpty(mDataModel.Description) ||
                  column == "TaxAmount" ||
                  column == "InvoicesOrPO" && string.IsNullOrEmpty(mDataModel.InvoicesOrPO) ||
                  column == "Terms" ||
                  column == "Comments" && string.IsNullOrEmpty(mDataModel.Comments) ||
                  column == "DueDate" && mDataModel.DueDate.HasValue ||
                  column == "PromisedDate" && mDataModel.PromisedDate.HasValue ||
                  column == "Salesman" && string.IsNullOrEmpty(mDataModel.Salesman) ||
                  column == "ReconciledDate" && mDataModel.ReconciledDate.HasValue) return;

              // Every other listed column, TaxCode included, opens the source business event view
              // for the row's BusinessEventTypeID.
              VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(businessEventTypeID.Value);
              break;
            }
        }
      }
    }
  }
}
