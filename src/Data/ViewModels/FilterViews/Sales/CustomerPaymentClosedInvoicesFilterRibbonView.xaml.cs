/*
 * Exposes the filter properties of a closed-invoices customer payment data view model and the
 * multi-currency flag as properties, and on a filter reset raises a change notification for
 * FilterProperties so anything bound to it re-reads the values.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    /// <summary>
    /// Interaction logic for CustomerPaymentClosedInvoicesFilterRibbonView.xaml
    /// </summary>
    public partial class CustomerPaymentClosedInvoicesFilterRibbonView
    {
        public CustomerPaymentClosedInvoicesFilterRibbonView(CustomerPaymentClosedInvoicesDataViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }

        private CustomerPaymentClosedInvoicesDataViewModel CustomerPayClosedInvDataViewModel
        {
            get { return DataViewModel as CustomerPaymentClosedInvoicesDataViewModel; }
        }

        public ICustomerPaymentClosedInvoicesFilterProperties FilterProperties
        {
            // Read through the typed view model, so this depends on the view being built with a
            // closed-invoices model.
            get { return CustomerPayClosedInvDataViewModel.FilterPropertyProvider; }
        }

        public bool IsDisplayMultiCurrencySettings
        {
            get { return RFDataViewModelFactory.IsMulticurrencyEnabled; }
        }
        
        public override void OnFiltersReset()
        {
            // Raising the notification is the only reset step; no filter values are changed here.
            OnPropertyChanged("FilterProperties");
        }
    }
}
