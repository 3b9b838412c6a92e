/*
 * Decides whether a card field should be shown, given the card's type as the bound value and the
 * field's property path as the converter parameter. A field is Visible only when it appears in the
 * list for that card type. Any other type, field name or input gives Collapsed. The converter is
 * one-way only.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{

    public class CardTypeVisibleConverter : IValueConverter
    {
        /// <summary>
        /// Customer and supplier lists share most entries. Only customers have ItemPriceLevel,
        /// ChargeForLatePayment and ReceiptMemo, and only suppliers have RemittanceMethodText and
        /// PaymentMemo.
        /// </summary>
        string[] CUSTOMER_FIELDS = new string[]
        {
            "CurrentBalance",
            "Address1.ContactName",
            "Address2.ContactName",
            "InvoiceOrPurchaseLayout",
            "PrintedForm",
            "CostPerHour",
            "BillingRate",
            "PaymentMethod",
            "ShippingMethod.Description",
            "Comment",
            "Salesperson.CardName",
            "Account.FormattedAccountNumber",
            "ItemPriceLevel",
            "DiscountDate",
            "PaymentTypeText",
            "DiscountForEarlyPayment",
            "BalanceDueDate",
            "Term",
            "ChargeForLatePayment",
            "CreditLimit",
            "VolumeDiscount",
            "BSBNumber",
            "AccountNumber",
            "AccountName",
            "TaxIdNumber",
            "FreightTaxCode.Code",
            "TaxCode.Code",
            "UseTaxCodeText",
            "ABNNumber",
            "ABNBranch",
            "CreditCardNumber",
            "NameOnCard",
            "ExpiryDate",
            "ReceiptMemo"
        };

        string[] SUPPLIER_FIELDS = new string[]
        {
            "CurrentBalance",
            "Address1.ContactName",
            "Address2.ContactName",
            "InvoiceOrPurchaseLayout",
            "PrintedForm",
            "CostPerHour",
            "BillingRate",
            "PaymentMethod",
            "ShippingMethod.Description",
            "Comment",
            "Salesperson.CardName",
            "Account.FormattedAccountNumber",
            "DiscountDate",
            "PaymentTypeText",
            "DiscountForEarlyPayment",
            "BalanceDueDate",
            "Term",
            "RemittanceMethodText",
            "CreditLimit",
            "VolumeDiscount",
            "BSBNumber",
            "AccountNumber",
            "AccountName",
            "TaxIdNumber",
            "FreightTaxCode.Code",
            "TaxCode.Code",
            "UseTaxCodeText",
            "ABNNumber",
            "ABNBranch",
            "CreditCardNumber",
            "NameOnCard",
            "ExpiryDate",
            "PaymentMemo"
        };

        /// <summary>
        /// Employee cards show payroll and pay-allocation fields and none of the trading fields
        /// listed for customers and suppliers.
        /// </summary>
        string[] EMPLOYEE_FIELDS = new string[]
        {
            "DateOfBirth",
            "PayMethod",
            "BSBNumber",
            "AccountNumber",
            "AccountName",
            "PayAllocation1.Amount",
            "PayAllocation1.TypeText",
            "PayAllocation1.StatementText",
            "PayAllocation2.BSBNumber",
            "PayAllocation2.AccountNumber",
            "PayAllocation2.AccountName",
            "PayAllocation2.Amount",
            "PayAllocation2.TypeText",
            "PayAllocation3.BSBNumber",
            "PayAllocation3.AccountNumber",
            "PayAllocation3.AccountName"
        };

        /// <summary>
        /// Personal credit card cards show only these three card fields.
        /// </summary>
        string[] PERSONAL_FIELDS = new string[]
        {
            "CreditCardNumber",
            "NameOnCard",
            "ExpiryDate"
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed CardType and the parameter must be a string, otherwise
            // Collapsed is returned. Contains uses exact, case-sensitive matching, so Customer
            // with "ReceiptMemo" gives Visible and Supplier with "ReceiptMemo" gives Collapsed.
            if (value is CardType && parameter is string)
            {
                switch ((CardType)value)
                {
                    case CardType.Customer:
                        if (CUSTOMER_FIELDS.Contains((string)parameter))
                            return System.Windows.Visibility.Visible;
                        break;
                    case CardType.Supplier:
                        if (SUPPLIER_FIELDS.Contains((string)parameter))
                            return System.Windows.Visibility.Visible;
                        break;
                    case CardType.Employee:
                        if (EMPLOYEE_FIELDS.Contains((string)parameter))
                            return System.Windows.Visibility.Visible;
                        break;
                    case CardType.PersonalCreditCard:
                        if (PERSONAL_FIELDS.Contains((string)parameter))
                            return System.Windows.Visibility.Visible;
                        break;
                }
            }
            // Card types with no case above, and fields missing from the type's list, end here.
            return System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throwing here makes any two-way binding on this converter fail, so bindings must use
            // it one-way.
            throw new NotSupportedException();
        }
    }

}
