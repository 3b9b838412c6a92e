/*
 * Sets up the unprocessed electronic payments filters: a source-journal combo and a payment-type
 * combo whose items are built at run time from the product profile. The constructor first sets
 * AccountRightBasicsNoVisibility and then builds the controls. It next fills the payment-type list
 * and selects InitialPyamentType, and only then applies the saved FilterProperties, because that
 * step looks up items the list must already hold. The selection handlers write SourceJournal and
 * PaymentType back to the model. SelectedSourceJournal and SelectedPaymentType report the current
 * choices as ints, with -1 for none.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    public partial class UnprocessedElectronicPaymentsFilterRiboonView : ReportPrimaryFiltersView
    {
        #region Constructor
        public UnprocessedElectronicPaymentsFilterRiboonView():this(null)
		{
		}

        public UnprocessedElectronicPaymentsFilterRiboonView(UnprocessedElectronicPaymentsDataViewModel unprocessElectricPaymentDataViewModel)
            : base(unprocessElectricPaymentDataViewModel)
        {
            // Assigned before InitializeComponent, so the value is already set when the markup's
            // controls are created. It is Collapsed only for the VALNEVIKAccountRightBasicsNoTax
            // product code.
            AccountRightBasicsNoVisibility = DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.VALNEVIKAccountRightBasicsNoTax
                                                 ? Visibility.Collapsed
                                                 : Visibility.Visible;
            InitializeComponent();
            if (DataViewModel != null)
            {
                // Must precede InitialiseFilterItems, which searches the payment-type items this
                // call adds.
                InitializeFilterPaymentTypes(unprocessElectricPaymentDataViewModel.InitialPyamentType);
                InitialiseFilterItems();
            }
        }
        #endregion

        public UnprocessedElectronicPaymentsDataViewModel DataViewModel
        {
            get { return (UnprocessedElectronicPaymentsDataViewModel)base.DataViewModel; }
        }
        #region Event Handlers
        private void InitialiseFilterItems()
        {
            // With no saved journal, the combo defaults to SourceJournalsPage. That default is
            // shown but not written to the model here, since the journal handler is attached
            // afterward.
            if (DataViewModel.FilterProperties.SourceJournal == null)
                cmbFilterSourceJournal.SelectedSourceJournalType = SourceJournalTypes.SourceJournalsPage;
            else
                cmbFilterSourceJournal.SelectedSourceJournalType = (SourceJournalTypes?)DataViewModel.FilterProperties.SourceJournal;
            // A saved payment type replaces the default picked from InitialPyamentType, and the
            // payment-type handler is already attached at this point. If no item has that value,
            // FirstOrDefault yields null and nothing is selected.
            if (DataViewModel.FilterProperties.PaymentType != null)
                cmbFilterSourcePaymentType.SelectedItem=cmbFilterSourcePaymentType.GetItems<SourcePaymentTypeFilterItem>().FirstOrDefault(item => item.PaymentType==DataViewModel.FilterProperties.PaymentType.Value);
            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;
        }
        private void InitializeFilterPaymentTypes(int defaultPaymentTypeIndex)
        {

            // Five slots are built only for the Canada region with one of the three Premier
            // product codes; every other profile gets the first three.
            var paymetCount = (DataModelsService.RFDataViewModelFactory.ProductProfile.ComplianceRegion == ComplianceRegion.Canada &&
               (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.VALNEVIKAccountRightPremier ||
                DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.VALNEVIKAccountRightPremierWithPayroll ||
                  DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.VALNEVIKAccountRightPremierWithPayrollAndTimebilling))
                  ? 5
                  : 3;

            for(var i = 0; i < paymetCount; i++)
            {
                // Each pass starts from index 0 and an empty name, so case 0 yields the "All" item
                // with PaymentType 0.
                var paymentTypeIndex = 0;
                var paymentTypeName = string.Empty;
                switch (i)
                {
                    case 0:
                        paymentTypeName = "All";
                        break;
                    case 1:
                        paymentTypeIndex = 4;
                        paymentTypeName = "Spend Money";
                        break;
                    case 2:
                        paymentTypeIndex = 14;
                        paymentTypeName = "Pay Bills";
                        break;
                    case 3:
                        // In the United Kingdom region the name stays empty, so no item is added
                        // for this slot.
                        if (DataModelsService.RFDataViewModelFactory.ProductProfile.ComplianceRegion == ComplianceRegion.UnitedKingdom)
                        {
                            paymentTypeName = "";
                        }
                        else
                        {
                            paymentTypeIndex = 17;
                            paymentTypeName = "Pay Employees";
                        }
                        break;
                    case 4:
                        if (DataModelsService.RFDataViewModelFactory.ProductProfile.ComplianceRegion == ComplianceRegion.UnitedKingdom)
                        {
                            paymentTypeName = "";
                        }
                        else
                        {
                            paymentTypeIndex = 19;
                            paymentTypeName = "Pay Liabilities";
                        }
                        break;
                }
                // Skips nameless slots. For example, a Canada Premier profile adds All (0), Spend
                // Money (4), Pay Bills (14), Pay Employees (17) and Pay Liabilities (19).
                if (!string.IsNullOrEmpty(paymentTypeName))
                {
                    
                    cmbFilterSourcePaymentType.Items.Add(new SourcePaymentTypeFilterItem()
                                             {
                                                 PaymentType = paymentTypeIndex,
                                                 PaymentTypeName = paymentTypeName
                                             });

                    
                }
            }
            // If no item carries defaultPaymentTypeIndex, nothing is selected. The handler is
            // attached afterward, so this initial pick does not reach the model.
            cmbFilterSourcePaymentType.SelectedItem = cmbFilterSourcePaymentType.GetItems<SourcePaymentTypeFilterItem>().FirstOrDefault(item => item.PaymentType == defaultPaymentTypeIndex);
            cmbFilterSourcePaymentType.SelectionChanged +=
                cmbFilterSourcePaymentType_SelectionChanged;
        }

        public int SelectedPaymentType
        {
            get
            {
                SourcePaymentTypeFilterItem selected = cmbFilterSourcePaymentType.GetSelectedItem<SourcePaymentTypeFilterItem>();
                // Returns -1 when no item is selected.
                return selected != null ? selected.PaymentType : -1;
            }
        }
        public int SelectedSourceJournal
        {
            get
            {
                SourceJournalTypes? selected = cmbFilterSourceJournal.SelectedSourceJournalType;
                return (int?)selected ?? -1;
            }
        }
        #endregion

        public override void OnFiltersReset()
        {
            // Each combo is reset only when the model holds a value for it; a null value leaves
            // that combo's current selection as it is.
            if (DataViewModel.FilterProperties.SourceJournal != null)
                cmbFilterSourceJournal.SelectedSourceJournalType = (SourceJournalTypes?)DataViewModel.FilterProperties.SourceJournal;
            if (DataViewModel.FilterProperties.PaymentType != null)
                cmbFilterSourcePaymentType.SelectedItem =
                    cmbFilterSourcePaymentType.GetItems<SourcePaymentTypeFilterItem>().FirstOrDefault(
                        item => item.PaymentType == DataViewModel.FilterProperties.PaymentType);
        }
        #region Filter Control Event Handlers

        private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Events that only clear the selection, or that carry an item of another type, leave
            // the model unchanged.
            if (e.AddedItems.Count == 0) return;

            var selectedSourceJournalType = e.AddedItems[0] as SourceJournalFilterItem;

            if (selectedSourceJournalType == null) return;
            DataViewModel.FilterProperties.SourceJournal = selectedSourceJournalType.Source;
        }

        private void cmbFilterSourcePaymentType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var selectedPaymentTypeItem = e.AddedItems[0] as SourcePaymentTypeFilterItem;

            if (selectedPaymentTypeItem == null) return;
            // The model stores the item's numeric PaymentType, for example 14 for the "Pay Bills"
            // entry.
            DataViewModel.FilterProperties.PaymentType = selectedPaymentTypeItem.PaymentType;
        }
        #endregion
    }
}
