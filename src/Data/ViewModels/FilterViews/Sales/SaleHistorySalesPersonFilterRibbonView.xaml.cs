using System;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales {
   /// <summary>
   /// Interaction logic for SaleHistorySalesPersonFilterRibbonView.xaml
   /// </summary>
   public partial class SaleHistorySalesPersonFilterRibbonView : ReportPrimaryFiltersView {
      /// <summary>
      /// Passes null to the typed constructor, whose initialisation reads the filter settings from
      /// the view model when one is set.
      /// </summary>
      public SaleHistorySalesPersonFilterRibbonView() : this( null ) {

      }

      public SaleHistorySalesPersonFilterRibbonView( ICardHistoryDataViewModel cardHistoryViewModel )
         : base( cardHistoryViewModel ) {
         this.InitializeComponent();
         this.InitialiseFilterItems();
      }

      /// <summary>
      /// Null when no view model of this type is set; callers check for that.
      /// </summary>
      private ICardHistoryDataViewModel CardHistoryDVM => DataViewModel as ICardHistoryDataViewModel;

      private void InitialiseFilterItems() {
         // Cleared before the stored ids are applied, so the control begins from the saved filter
         // alone.
         this.cardsSelControl.ResetControl();
         if ( CardHistoryDVM != null ) {
            this.cardsSelControl.PreSelectedIds = CardHistoryDVM.FilterPropertyProvider.CardFilters;
         }
         this.cardsSelControl.EntitySelectionBrowseButtonClicked += this.cardsSelControl_EntitySelectionBrowseButtonClicked;
         this.cardsSelControl.EntitySelectionChanged += this.cardsSelControl_EntitySelectionChanged;
      }

      /// <summary>
      /// Saves the selected employee ids as card filters on the view model.
      /// </summary>
      private void cardsSelControl_EntitySelectionChanged(
         object sender,
         EntitySelectionChangedEventArgs args
      ) {
         if ( CardHistoryDVM != null ) {
            CardHistoryDVM.FilterPropertyProvider.CardFilters =
               args.EntitySelection.SelectedEntityIds;
         }
      }

      /// <summary>
      /// Reloads the saved ids before browsing, so the dialog starts from the stored selection.
      /// </summary>
      private void cardsSelControl_EntitySelectionBrowseButtonClicked( object sender, EventArgs e ) {
         if ( CardHistoryDVM != null ) {
            this.cardsSelControl.PreSelectedIds = CardHistoryDVM.FilterPropertyProvider.CardFilters;
         }
      }

      /// <summary>
      /// Only the control is cleared here; the filter settings follow through its selection change
      /// event.
      /// </summary>
      public override void OnFiltersReset() {
         this.cardsSelControl.ResetControl();
      }
   }
}
