/*
 * Links a reimbursable-status selector and a customer selector on the report's filter ribbon to
 * the filter settings of a CustomerReimbursableExpensesDataViewModel. The constructor builds the
 * controls and copies the stored settings into them. It then attaches handlers that write each
 * later change back to the view model's FilterPropertyProvider. A reset clears the customer
 * selector and sets the status to All.
 */
using System;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales {
   /// <summary>
   /// Interaction logic for CustomerReimbursableExpensesFilterRibbonView.xaml
   /// </summary>
   public partial class CustomerReimbursableExpensesFilterRibbonView : ReportPrimaryFiltersView {
      /// <summary>
      /// Null when no data view model was passed or it is of another type; the event handlers below
      /// dereference it without a check.
      /// </summary>
      private CustomerReimbursableExpensesDataViewModel CustomerReimbursableExpensesDataViewModel =>
         DataViewModel as CustomerReimbursableExpensesDataViewModel;

      /// <summary>
      /// Chains to the typed constructor with null, so the controls are built and keep their XAML
      /// defaults, and no stored settings are loaded.
      /// </summary>
      public CustomerReimbursableExpensesFilterRibbonView()
         : this( null ) {
      }

      public CustomerReimbursableExpensesFilterRibbonView( CustomerReimbursableExpensesDataViewModel customerReimbursableExpensesDataViewModel )
         : base( customerReimbursableExpensesDataViewModel ) {
         this.InitializeComponent();
         this.InitialiseFilterItems();
      }

      private void InitialiseFilterItems() {
         if ( this.CustomerReimbursableExpensesDataViewModel != null ) {
            // The stored value is set before SelectionChanged is subscribed below, so loading it
            // does not immediately write it back to the view model.
            this.reImbursableSelControl.SelectedValue =
               this.CustomerReimbursableExpensesDataViewModel.FilterPropertyProvider.ReimburseStatusFilter;
         }
         this.reImbursableSelControl.SelectionChanged += this.OnReimbursableSelectionChanged;

         if ( this.CustomerReimbursableExpensesDataViewModel != null ) {
            this.customerSelControl.PreSelectedIds = this.CustomerReimbursableExpensesDataViewModel.FilterPropertyProvider.CardFilters;
         }
         this.customerSelControl.EntitySelectionChanged += this.OnCustomerSelectionChanged;
         this.customerSelControl.EntitySelectionBrowseButtonClicked += this.OnCustomerSelectionBrowseButtonClicked;
      }

      private void OnReimbursableSelectionChanged( object sender, SelectionChangedEventArgs e ) {
         this.CustomerReimbursableExpensesDataViewModel.FilterPropertyProvider.ReimburseStatusFilter =
            this.reImbursableSelControl.SelectedValue;
      }

      /// <summary>
      /// Reloads the preselection from the stored card filters on each browse click, so the
      /// selector starts from the last saved ids.
      /// </summary>
      private void OnCustomerSelectionBrowseButtonClicked( object sender, EventArgs e ) {
         this.customerSelControl.PreSelectedIds = this.CustomerReimbursableExpensesDataViewModel.FilterPropertyProvider.CardFilters;
      }

      private void OnCustomerSelectionChanged( object sender, EntitySelectionChangedEventArgs args ) {
         this.CustomerReimbursableExpensesDataViewModel.FilterPropertyProvider.CardFilters = args
            .EntitySelection.SelectedEntityIds;
      }

      public override void OnFiltersReset() {
         this.customerSelControl.ResetControl();
         // Setting SelectedValue raises SelectionChanged when the selection actually changes, and
         // the handler then stores All in the view model.
         this.reImbursableSelControl.SelectedValue = Huxley.Presentation.API.Reporting.Reports.Jobs.ReimburseStatus.All;
      }
   }
}
