// Stand-in for the host's property-name constants of data models (VALNEVIK.Huxley.RF.Data.Models.DataModelsService):
// Property<T>.Name.X is the name of property X, usable as a switch case label.
namespace VALNEVIK.Huxley.RF.Data.Models.DataModelsService
{
    /// <summary>Names of data model properties, as constants.</summary>
    public static class Property<T>
    {
        public static class Name
        {
            public const string AppliedAmount = "AppliedAmount";
            public const string BalanceDue = "BalanceDue";
            public const string Card = "Card";
            public const string CardID = "CardID";
            public const string CardName = "CardName";
            public const string CurrencyCode = "CurrencyCode";
            public const string CustomField1 = "CustomField1";
            public const string CustomField2 = "CustomField2";
            public const string CustomField3 = "CustomField3";
            public const string CustomListValue1 = "CustomListValue1";
            public const string CustomListValue2 = "CustomListValue2";
            public const string CustomListValue3 = "CustomListValue3";
            public const string DateOccurred = "DateOccurred";
            public const string DatePromised = "DatePromised";
            public const string DiscountAmount = "DiscountAmount";
            public const string DueDate = "DueDate";
            public const string EventId = "EventId";
            public const string Freight = "Freight";
            public const string ReferenceForCard = "ReferenceForCard";
            public const string ReferralSource = "ReferralSource";
            public const string SaleAmount = "SaleAmount";
            public const string SalePerson = "SalePerson";
            public const string ShippingMethod = "ShippingMethod";
            public const string Status = "Status";
            public const string TaxAmount = "TaxAmount";
            public const string TaxIdNumber = "TaxIdNumber";
            public const string TotalAmount = "TotalAmount";
        }
    }
}
