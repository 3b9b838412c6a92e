/*
 * Shows an entitlement balance summary that can be grouped by employee or by entitlement. On data
 * context change, the display mode picks one of two group resources. ChangeGrouping then clears
 * the existing groups, attaches the shared footer and rebuilds the table, and the dynamic column
 * header follows the chosen mode. The header date range comes from the view model's dates. Column
 * headers for the three custom lists and three custom fields are filled from the factory's labels.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
public partial class EntitlementBalanceSummaryView  : Base.ReportView
{
    /// <summary>
    /// Null when there is no view model or it does not derive from the entitlement balance base
    /// type; both OnLoaded and the data context handler branch on that.
    /// </summary>
    private EntitlementBalanceDataViewModelBase EntitlementBalanceDataViewModel => DataViewModel as EntitlementBalanceDataViewModelBase;
    public EntitlementBalanceSummaryView()
    {
        InitializeComponent();

    }
    protected override void SetBaseReportFields()
    {
        if (DataViewModel == null) return;
        ReportDateRangeField.Visibility = Visibility.Visible;

        // This is a hard cast, so a non-null view model of any other type throws
        // InvalidCastException here instead of skipping the rest.
        var entBalanceSummaryDataViewModel = (EntitlementBalanceSummaryDataViewModel)DataViewModel;
        if (entBalanceSummaryDataViewModel != null)
        {
            // Both dates are needed. If either is missing, the field is left visible, but this
            // method sets no range text.
            if (entBalanceSummaryDataViewModel.FromDate != null && entBalanceSummaryDataViewModel.ToDate != null)
                SetReportDateRangeField(entBalanceSummaryDataViewModel.FromDate.Value, entBalanceSummaryDataViewModel.ToDate.Value);
        }
        
           
        // Indexes 0 to 2 line up with the three custom list columns. GetColumn(this) resolves each
        // column object in this view before its header is set from the label's ListName.
        colCustonValue1.GetColumn(this).Header = RFDataViewModelFactory.GetCustomLabel(CustomListType.Entitlement, 0).ListName;
        colCustonValue2.GetColumn(this).Header = RFDataViewModelFactory.GetCustomLabel(CustomListType.Entitlement, 1).ListName;
        colCustonValue3.GetColumn(this).Header = RFDataViewModelFactory.GetCustomLabel(CustomListType.Entitlement, 2).ListName;
        colCustonField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomFieldType.EntitlementSummary, 0);
        colCustonField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomFieldType.EntitlementSummary, 1);
        colCustonField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(CustomFieldType.EntitlementSummary, 2);
    }
    protected override void OnLoaded(RoutedEventArgs e)
    {
        base.OnLoaded(e);
        if (EntitlementBalanceDataViewModel != null) return;

        // Grouping starts by employee when the view loads before a data context is set; the data
        // context handler chooses it from then on, so a load never overrides that choice.
        ReportGroup newGroup = this.Resources["groupByEmployee"] as ReportGroup;
        ChangeGrouping(newGroup);
        // Matches the header the data context handler uses for the by-employee grouping.
        colDynamic.Header = "Entitlement";
    }
    protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
    {
        base.OnViewDataContextChanged(e);
        // Without an entitlement view model, the grouping is left as OnLoaded set it.
        if (EntitlementBalanceDataViewModel == null) return;

        ReportGroup byEmployeeGroup = this.Resources["groupByEmployee"] as ReportGroup;
        ReportGroup byEntitlementGroup = this.Resources["groupByEntitlement"] as ReportGroup;



        // Showing by employee uses the by-employee group, with the entitlement in the dynamic
        // column. Otherwise rows are grouped by entitlement and the employee name goes in the
        // dynamic column.
        if(EntitlementBalanceDataViewModel.DataViewProperties.DisplayBy == EntitlementBalanceDataViewDisplayBy.Employee)
        {
            ChangeGrouping(byEmployeeGroup);
            colDynamic.Header = "Entitlement";
        }
        else
        {
            ChangeGrouping(byEntitlementGroup);
            colDynamic.Header = "Employee";
        }

        // Refreshing makes the collection view regroup its items under the newly set grouping.
        if (ReportDVM != null)
        {
            ReportDVM.DataCollectionView.Refresh();
        }
    }
    private void ChangeGrouping(ReportGroup newGroup1)
    {
        // A missing resource, or one that is not a ReportGroup, leaves the current grouping
        // unchanged.
        if (newGroup1 == null) return;
       
        // Both the view's groups and the collection view's group descriptions are emptied first,
        // so only the new group is active afterwards.
        Groups.Clear();

        if(ReportDVM != null)
        {
            ReportDVM.DataCollectionView.GroupDescriptions.Clear();
        }
        

        newGroup1.Footer = null;
        // The same groupFooter resource is attached to whichever group becomes active.
        newGroup1.Footer = this.Resources["groupFooter"] as GroupFooter;

        Groups.Add(newGroup1);
        // Runs after the group is added, so the rebuilt table is laid out with the new grouping.
        InitialiseReportTable(true);
    }

    /// <summary>
    /// Null when the view model does not implement IReportDataViewModel; callers check for that
    /// before touching its collection view.
    /// </summary>
    private IReportDataViewModel ReportDVM
    {
        get
        {
            return DataViewModel as IReportDataViewModel;
        }
    }
}
}
