/*
 * Binds the sales register detail ribbon filters (cards, sale status, currency) to the view
 * model's FilterPropertyProvider in both directions. When a view model is supplied,
 * InitialiseFilterItems copies the provider's values into the controls and then subscribes the
 * handlers. From then on, each user change is written back to the provider. OnFiltersReset returns
 * the controls to their defaults, and through the handlers the provider follows.
 */
#region imports

using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
  /// <summary>
  /// Interaction logic for SalesRegisterDetailFilterRibbonView.xaml
  /// </summary>
  public partial class SalesRegisterDetailFilterRibbonView : ReportPrimaryFiltersView
  {
    #region properties

    /// <summary>
    /// Null when no view model was passed or it is not a SalesRegisterDetailDataViewModel.
    /// </summary>
    private SalesRegisterDetailDataViewModel SRDDataViewModel
      => DataViewModel as SalesRegisterDetailDataViewModel;

    /// <summary>
    /// Gets the selected status value
    /// </summary>
    /// <value>The selected status.</value>
    public SaleReportStatus SelectedStatus => cmbFilterBySaleStatus.SelectedValue;

    #endregion


    /// <summary>
    /// Without a view model, InitialiseFilterItems is skipped, so no handlers are subscribed and
    /// the controls keep their defaults.
    /// </summary>
    public SalesRegisterDetailFilterRibbonView() : this(null) {}

    public SalesRegisterDetailFilterRibbonView(SalesRegisterDetailDataViewModel saleViewModel) : this(saleViewModel, false) {}

    public SalesRegisterDetailFilterRibbonView(SalesRegisterDetailDataViewModel saleViewModel, bool showPrintItemTotalsOption) : base(saleViewModel) {
            this.InitializeComponent();

      // Default status; overwritten by the provider's saved status when a view model is present.
      cmbFilterBySaleStatus.SelectedValue = SaleReportStatus.OrderQuoteExceptBackOrderInvoice;

      // Both the border and the panel are collapsed when multi-currency is off, hiding the
      // currency choice.
      this.bdrCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
      this.pnlCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
      // Dereferences SRDDataViewModel without a null check, so it runs only when a view model
      // is present.
      if (SRDDataViewModel != null) {
        InitialiseFilterItems();
      }
    }

    /// <summary>
    /// Controls are seeded from the provider before any handler is subscribed, so these first
    /// assignments do not write back into the provider.
    /// </summary>
    private void InitialiseFilterItems() {
      // pass the value which have to be selected on the filter window
      cardsSelControl.PreSelectedIds = SRDDataViewModel.FilterPropertyProvider.CardFilters;
      // Reads the SHOWINACTIVECARDS report parameter and defaults to true when it is absent.
      cardsSelControl.SetIsShowInactiveItems(
                        SRDDataViewModel.GetReportParameter<bool>(
                        "SHOWINACTIVECARDS",
                        true));
      cmbFilterBySaleStatus.SelectedValue = SRDDataViewModel.FilterPropertyProvider.SaleStatusFilter;
      this.rdOriginatingCurrency.IsChecked = SRDDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
      // Keeps the two currency radios mutually exclusive from the start.
      this.rdLocalCurrency.IsChecked = !this.rdOriginatingCurrency.IsChecked;

      // register to events
      cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
      cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;

      cmbFilterBySaleStatus.SelectionChanged += cmbFilterBySaleStatus_SelectionChanged;

      this.rdLocalCurrency.Checked += rdLocalCurrency_Checked;
      this.rdOriginatingCurrency.Checked += rdOriginatingCurrency_Checked;

      // Without multi-currency the radios are hidden, so local currency is forced whatever the
      // provider held.
      if (!RFDataViewModelFactory.UseMultiCurrency) {
        SRDDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = false;
      }
    }

    /// <summary>
    /// The two radio handlers uncheck each other and set the provider flag: originating currency is
    /// true, local is false.
    /// </summary>
    private void rdOriginatingCurrency_Checked(object sender, System.Windows.RoutedEventArgs e) {
      this.rdLocalCurrency.IsChecked = false;
      SRDDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = true;
    }

    private void rdLocalCurrency_Checked(object sender, System.Windows.RoutedEventArgs e) {
      this.rdOriginatingCurrency.IsChecked = false;
      SRDDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency = false;
    }

    /// <summary>
    /// The view model is checked for null again before the new status is written to the provider.
    /// </summary>
    private void cmbFilterBySaleStatus_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      if (SRDDataViewModel != null) {
        SRDDataViewModel.FilterPropertyProvider.SaleStatusFilter = cmbFilterBySaleStatus.SelectedValue;
      }
    }

    private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args) {
      if (SRDDataViewModel != null) {
        SRDDataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
      }
    }

    /// <summary>
    /// Re-seeds the picker with the provider's current card filters before it opens, so the browse
    /// window shows the saved selection.
    /// </summary>
    private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e) {
      if (SRDDataViewModel != null) {
        cardsSelControl.PreSelectedIds = SRDDataViewModel.FilterPropertyProvider.CardFilters;
      }
    }

    /// <summary>
    /// Setting these controls fires the subscribed handlers, which push the default status and,
    /// with multi-currency, originating currency (flag true) back into the provider.
    /// </summary>
    public override void OnFiltersReset() {
      cardsSelControl.ResetControl();
      cmbFilterBySaleStatus.SelectedValue = SaleReportStatus.OrderQuoteExceptBackOrderInvoice;
      if(RFDataViewModelFactory.UseMultiCurrency) {
        this.rdLocalCurrency.IsChecked = false;
        this.rdOriginatingCurrency.IsChecked = true;
      }
    }
  }
}
