/*
 * Opens the editing screen for a stored business event identified by its id.
 * ShowBusinessEventUIView asks the data repository for the event record and stops quietly if none
 * is found. It also stops, with an info message, if the record was created by one of a set of
 * screens whose details are purged. Otherwise it converts the record's domain interface type to a
 * UI type with BusinessDomainTypeToUiType. It then picks a WindowID from the creating screen, then
 * the primary line type, then the UI type, and maps that WindowID to a UIViewType launched through
 * the company's view presenter.
 */
using System;
using System.Windows.Forms;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Events;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.Model.Facades.Accounts;
using VALNEVIK.Huxley.UI.Model.Facades.Events;
using VALNEVIK.Huxley.UI.Model.Facades.InventoryItems.Events;
using VALNEVIK.Huxley.UI.Model.Facades.Payroll;
using VALNEVIK.Huxley.UI.Model.Facades.Payroll.ARLive;
using VALNEVIK.Huxley.UI.Model.Facades.Payroll.ProcessPayroll;
using VALNEVIK.Huxley.UI.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.App
{
    /// <summary>
    /// Holds no state of its own; every call reads the record and the presenter afresh through the
    /// static repository path.
    /// </summary>
    public static class RFDataViewModelFactory
    {
        /// <summary>
        /// Precondition: the repository and its company data context must be reachable through
        /// their static members. Example: a record with no CreatedByScreen, a primary line type
        /// matching none of the checks below and BusinessDomainType ISaleEvent maps to UISaleEvent,
        /// then WindowID.SalesInvoice, then the Invoice view opened in ViewAndEdit mode.
        /// </summary>
        public static void ShowBusinessEventUIView(int businessEventId)
        {
            var rec = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.RfDataViewModelRepository.CheckAvailableBusinessEvent(businessEventId);

            // A null record means no event with this id was returned, so nothing is shown and no
            // message appears.
            if (rec == null)
            {
                return;
            }

            //check purged event
            if (rec.CreatedByScreen.HasValue)
            {
                // CreatedByScreen holds the numeric value of a WindowID, so the cast recovers the
                // screen that created the event.
                var createdByScreen = (WindowID)rec.CreatedByScreen.Value;
                if (createdByScreen == WindowID.RecurringReceiveItems ||
                    createdByScreen == WindowID.ScheduledReceiveItems ||
                    createdByScreen == WindowID.ItemReceivalPanel ||
                    createdByScreen == WindowID.RecurringSettlePO ||
                    createdByScreen == WindowID.ScheduledSettlePO ||
                    createdByScreen == WindowID.RecurringDeliverItems ||
                    createdByScreen == WindowID.ScheduledDeliverItems ||
                    createdByScreen == WindowID.RecordSupplierRefund ||
                    createdByScreen == WindowID.RecordCustomerRefund)
                {
                    // Returning here means neither window selection nor the view presenter is
                    // reached for these screens. RecordCustomerRefund and RecordSupplierRefund are
                    // in this list, so later in the method those two window ids can arise only
                    // from the domain-type fallback.
                    MessageBoxAlert.Show(MessageBoxAlertType.Info,
                                                            "This transaction cannot be displayed because its details have been purged.");
                    return;
                }
            }

            // Any interface type not listed in BusinessDomainTypeToUiType yields null here; the
            // null flows into EntityInfo and matches none of the fallback type checks below.
            var businessDomainType = BusinessDomainTypeToUiType(rec.BusinessDomainType);
            var entityInfo = new EntityInfo(businessDomainType, rec.Id, EditMode.ViewAndEdit);

            // Minus one marks that no window has been chosen yet; the fallback test below looks
            // for this value.
            WindowID windowId = (WindowID)(-1);

            if (rec.CreatedByScreen.HasValue)
            {
                windowId = (WindowID)rec.CreatedByScreen.Value;
            }

            // The primary line type overrides the creating screen. These are separate ifs on one
            // value, so at most one assigns: for example, a SettleItem line always leads to
            // SettlePO whatever CreatedByScreen held.
            if (rec.PrimaryLineType == PrimaryBusinessEventLineTypes.ReceiveItem)
            {
                windowId = WindowID.ReceiptofItems;
            }

            if (rec.PrimaryLineType == PrimaryBusinessEventLineTypes.SettleItem)
            {
                windowId = WindowID.SettlePO;
            }

            if (rec.PrimaryLineType == PrimaryBusinessEventLineTypes.DeliverItem)
            {
                windowId = WindowID.DeliverItems;
            }

            if (rec.PrimaryLineType == PrimaryBusinessEventLineTypes.SettleSale)
            {
                windowId = WindowID.SettleSales;
            }

            if (rec.PrimaryLineType == PrimaryBusinessEventLineTypes.PaySuperannuationLiability)
            {
                windowId = WindowID.PaySuperannuationLiability;
            }
            
            if (rec.PrimaryLineType == PrimaryBusinessEventLineTypes.SettleSaleReturn)
            {
                windowId = WindowID.SettleSaleReturn;
            }

            // The fallback also runs when CreatedByScreen stored zero. UIPaySuperannuationEvent
            // and UIPayLiabilityEvent have no branch here, so such events get a window only from
            // CreatedByScreen or a PaySuperannuationLiability primary line.
            if (windowId == (WindowID)(-1) || windowId == 0)//default value based on businessdoman easy 
            {
                if (businessDomainType == typeof(UICashPaymentEvent))
                {
                    windowId = WindowID.SpendMoney;
                }
                else if (businessDomainType == typeof(UICashReceiptEvent))
                {
                    windowId = WindowID.ReceiveMoney;
                }
                else if (businessDomainType == typeof(UISaleEvent))
                {
                    windowId = WindowID.SalesInvoice;
                }
                else if (businessDomainType == typeof(UIGeneralAccountingEvent))
                {
                    windowId = WindowID.JournalEntry;
                }
                else if (businessDomainType == typeof(UIPayRefundEvent))
                {
                    // Both customer-side refund types share one window here; the switch below
                    // tells them apart again by UI type.
                    windowId = WindowID.RecordCustomerRefund;
                }
                else if (businessDomainType == typeof(UISettleSaleReturnEvent))
                {
                    windowId = WindowID.RecordCustomerRefund;
                }
                else if (businessDomainType == typeof(UISettlePurchaseReturnEvent))
                {
                    windowId = WindowID.RecordSupplierRefund;
                }
                else if (businessDomainType == typeof(UIReceiveRefundEvent))
                {
                    windowId = WindowID.RecordSupplierRefund;
                }
                else if (businessDomainType == typeof(UIReceivePaymentEvent))
                {
                    windowId = WindowID.ReceivePayment;
                }
                else if (businessDomainType == typeof(UIPayBillEvent))
                {
                    windowId = WindowID.PayBills;
                }
                else if (businessDomainType == typeof(UIPurchaseEvent))
                {
                    windowId = WindowID.Purchases;
                }
                else if (businessDomainType == typeof(UIPurchaseOrder) && rec.BusinessDomainType == typeof(IReceiveItemEvent))
                {
                    // receive items domain is UIPurchaseOrder and its event id will be 1
                    windowId = WindowID.Purchases;
                }
                else if (businessDomainType == typeof(UIPurchaseOrder))
                {
                    windowId = WindowID.Purchases;
                }
                else if (businessDomainType == typeof(UIEmployeePaymentEvent))
                {
                    windowId = WindowID.CheckingPaymentSummary;
                }
                else if (businessDomainType == typeof(UIInventoryAdjustmentEvent))
                {
                    windowId = WindowID.InventoryAdjustments;
                }
                else if (businessDomainType == typeof(UIBuildItem))
                {
                    windowId = WindowID.BuildMyItems;
                }
                else if (businessDomainType == typeof(UITransferMoney))
                {
                    windowId = WindowID.TransferMoney;
                }
            }

            // The presenter comes from the company data context held by the same repository that
            // supplied the record.
            var viewPresenter = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.RfDataViewModelRepository.CompanyDataContext.ViewPresenter;
            switch (windowId)
            {
                case (WindowID.SalesInvoice):
                    viewPresenter.LaunchUIView(UIViewType.Invoice, entityInfo);
                    break;

                case (WindowID.Purchases):
                    // Precondition for this case: OtherInfo must be an object array with at least
                    // one element, or the cast or the index throws. Its first element replaces the
                    // event id as the identity passed with the UIPurchaseOrder type.
                    if (businessDomainType == typeof(UIPurchaseOrder) && rec.BusinessDomainType == typeof(IReceiveItemEvent))
                    {
                        // receive items domain is UIPurchaseOrder and its event id will be 1
                        entityInfo = new EntityInfo(businessDomainType, ((object[])rec.OtherInfo)[0], EditMode.ViewAndEdit);
                    }

                    // Every Purchases window opens the ReceiveItems view, whatever the domain
                    // type.
                    viewPresenter.LaunchUIView(UIViewType.ReceiveItems, entityInfo);
                    break;
                case (WindowID.PaySuperannuationLiability):
                    viewPresenter.LaunchUIView(UIViewType.PaySuperannuationLiability, entityInfo);
                    break;
                case (WindowID.SettleSaleReturn):
                    viewPresenter.LaunchUIView(UIViewType.SettleSaleReturnEvent, entityInfo);
                    break;
                case (WindowID.TransferMoney):
                    viewPresenter.LaunchUIView(UIViewType.TransferMoney, entityInfo);
                    break;
                case (WindowID.JournalEntry):
                    viewPresenter.LaunchUIView(UIViewType.JournalEntry, entityInfo);
                    break;
                case (WindowID.SpendMoney):
                    viewPresenter.LaunchUIView(UIViewType.SpendMoneyEntry, entityInfo);
                    break;
                case (WindowID.ReceiveMoney):
                    viewPresenter.LaunchUIView(UIViewType.ReceiveMoneyEntry, entityInfo);
                    break;
                case (WindowID.RecordCustomerRefund):
                    // This window id can only come from the fallback. The UI type is therefore
                    // either UIPayRefundEvent, which opens the pay-refund view, or
                    // UISettleSaleReturnEvent, which opens the settle-sale-return view.
                    viewPresenter.LaunchUIView(
                        businessDomainType == typeof(UIPayRefundEvent)
                            ? UIViewType.PayCustomerRefund
                            : UIViewType.SettleSaleReturn, entityInfo);
                    break;
                case (WindowID.RecordSupplierRefund):
                    // Mirrors the customer case: UIReceiveRefundEvent opens the receive-refund
                    // view and UISettlePurchaseReturnEvent the settle-purchase-return view.
                    viewPresenter.LaunchUIView(
                        businessDomainType == typeof(UIReceiveRefundEvent)
                            ? UIViewType.ReceiveSupplierRefund
                            : UIViewType.SettlePurchaseReturn, entityInfo);

                    break;
                case (WindowID.ReceivePayment):
                    viewPresenter.LaunchUIView(UIViewType.ReceivePayment, entityInfo);
                    break;
                case (WindowID.PayBills):
                    viewPresenter.LaunchUIView(UIViewType.PayBills, entityInfo);
                    break;
                case (WindowID.CheckingPaymentSummary):
                    viewPresenter.LaunchUIView(UIViewType.CheckingPaymentSummary, entityInfo);
                    break;
                case (WindowID.DeliverItems):
                    viewPresenter.LaunchUIView(UIViewType.DeliverItems, entityInfo);
                    break;
                case (WindowID.SettleSales):
                    viewPresenter.LaunchUIView(UIViewType.SettleSales, entityInfo);
                    break;
                case (WindowID.ReceiptofItems):
                    viewPresenter.LaunchUIView(UIViewType.ReceiptOfItems, entityInfo);
                    break;
                case (WindowID.SettlePO):
                    viewPresenter.LaunchUIView(UIViewType.SettlePurchaseOrders, entityInfo);
                    break;
                case (WindowID.InventoryAdjustments):
                    viewPresenter.LaunchUIView(UIViewType.InventoryAdjustments, entityInfo);
                    break;
                case (WindowID.BuildMyItems):
                    viewPresenter.LaunchUIView(UIViewType.BuildItems, entityInfo);
                    break;
                // Window ids with no case end here, including the unset minus one. They show a
                // plain message box naming the id instead of opening a view.
                default:
                    MessageBox.Show(string.Format("Need to add handle for windowID: {0}, this screen might still need to be implemented.", windowId));
                    break;
            }
        }

        /// <summary>
        /// Matches by exact Type equality, so a type that merely implements or derives from a
        /// listed interface does not match. The listed types are distinct, so at most one of the
        /// separate ifs assigns. A null or unlisted input returns null.
        /// </summary>
        private static Type BusinessDomainTypeToUiType(Type businessDomainType)
        {
            Type type = null;

            if (businessDomainType == typeof(ICashPaymentEvent)) type = typeof(UICashPaymentEvent);
            if (businessDomainType == typeof(ICashReceiptEvent)) type = typeof(UICashReceiptEvent);
            if (businessDomainType == typeof(ISaleEvent)) type = typeof(UISaleEvent);
            if (businessDomainType == typeof(IGeneralAccountingEvent)) type = typeof(UIGeneralAccountingEvent);
            if (businessDomainType == typeof(IPayRefundEvent)) type = typeof(UIPayRefundEvent);
            if (businessDomainType == typeof(IReceiveRefundEvent)) type = typeof(UIReceiveRefundEvent);
            if (businessDomainType == typeof(ISettleSaleReturnEvent)) type = typeof(UISettleSaleReturnEvent);
            if (businessDomainType == typeof(ISettlePurchaseReturnEvent)) type = typeof(UISettlePurchaseReturnEvent);
            if (businessDomainType == typeof(IReceivePaymentEvent)) type = typeof(UIReceivePaymentEvent);
            if (businessDomainType == typeof(IPayBillEvent)) type = typeof(UIPayBillEvent);
            if (businessDomainType == typeof(IPurchaseEvent)) type = typeof(UIPurchaseEvent);
            if (businessDomainType == typeof(IEmployeePaymentEvent)) type = typeof(UIEmployeePaymentEvent);
            if (businessDomainType == typeof(IInventoryAdjustmentEvent)) type = typeof(UIInventoryAdjustmentEvent);
            if (businessDomainType == typeof(IBuildItemEvent)) type = typeof(UIBuildItem);
            // Receive-item events map to the purchase order type rather than an event type.
            // ShowBusinessEventUIView relies on this pairing to open the ReceiveItems view with
            // the id taken from OtherInfo.
            if (businessDomainType == typeof(IReceiveItemEvent)) type = typeof(UIPurchaseOrder);
            if (businessDomainType == typeof(IPaySuperannuationEvent)) type = typeof(UIPaySuperannuationEvent);
            if (businessDomainType == typeof(IPayLiabilityEvent)) type = typeof(UIPayLiabilityEvent);
            if (businessDomainType == typeof(ITransferMoneyEvent)) type = typeof(UITransferMoney);

            return type;
        }
    }
}
