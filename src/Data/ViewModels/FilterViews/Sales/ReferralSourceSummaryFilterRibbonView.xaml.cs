/*
 * Links a referral source selector and a sale status combo box on the report's filter ribbon to a
 * ReferralSourceSummaryDataViewModel. When a view model is given, the typed constructor builds the
 * controls and loads the stored referral source ids and sale status into them. It then subscribes
 * handlers that write later changes back to the view model's FilterPropertyProvider. The handlers
 * skip the write-back while the base DataViewModel is null. A reset clears the referral source
 * selector and sets the status to Open.
 */
using System;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales {
   public partial class ReferralSourceSummaryFilterRibbonView : ReportPrimaryFiltersView {

      private ReferralSourceSummaryDataViewModel ReferralSourceSummaryDataViewModel { get; set; }

      public ReferralSourceSummaryFilterRibbonView() : this( null ) {
         // ResetFilters runs after the chained constructor returns, so the controls already exist
         // and their handlers are attached when it runs.
         ResetFilters();
      }

      public ReferralSourceSummaryFilterRibbonView( ReferralSourceSummaryDataViewModel referralSourceSummaryDataViewModel )
         : base( referralSourceSummaryDataViewModel ) {
         this.InitializeComponent();
         // Stored before InitialiseFilterItems, which reads this property to load the saved
         // filters into the controls.
         this.ReferralSourceSummaryDataViewModel = referralSourceSummaryDataViewModel;
         this.InitialiseFilterItems();
      }

      private void InitialiseFilterItems() {
         if ( this.ReferralSourceSummaryDataViewModel != null ) {
            this.referralSourceControl.PreSelectedIds =
               this.ReferralSourceSummaryDataViewModel.FilterPropertyProvider.ReferralSourceFilters;
            this.cmbFilterBySaleStatus.SelectedValue =
               this.ReferralSourceSummaryDataViewModel.FilterPropertyProvider.SaleStatusFilter;
         }
         
         this.cmbFilterBySaleStatus.SelectionChanged += this.cmbFilterBySaleStatus_SelectionChanged;
         this.referralSourceControl.EntitySelectionChanged += this.referralSourceControl_EntitySelectionChanged;
         this.referralSourceControl.EntitySelectionBrowseButtonClicked +=
            this.referralSourceControl_EntitySelectionBrowseButtonClicked;
      }

      private void referralSourceControl_EntitySelectionBrowseButtonClicked( object sender, EventArgs e ) {
         if ( this.DataViewModel != null ) {
            this.referralSourceControl.PreSelectedIds =
               this.ReferralSourceSummaryDataViewModel.FilterPropertyProvider.ReferralSourceFilters;
         }
      }

      private void referralSourceControl_EntitySelectionChanged( object sender, EntitySelectionChangedEventArgs args ) {
         if ( this.DataViewModel != null ) {
            this.ReferralSourceSummaryDataViewModel.FilterPropertyProvider.ReferralSourceFilters =
               args.EntitySelection.SelectedEntityIds;
         }
      }

      private void cmbFilterBySaleStatus_SelectionChanged( object sender, SelectionChangedEventArgs e ) {
         if ( this.DataViewModel != null ) {
            this.ReferralSourceSummaryDataViewModel.FilterPropertyProvider.SaleStatusFilter =
               this.cmbFilterBySaleStatus.SelectedValue;
         }
      }

      public override void OnFiltersReset() {
         this.referralSourceControl.ResetControl();
         // Setting SelectedValue raises SelectionChanged when the selection changes, and the
         // handler then stores Open in the view model.
         this.cmbFilterBySaleStatus.SelectedValue = Huxley.Presentation.API.Reporting.Reports.Sales.SaleReportStatus.Open;
      }
   }
}
