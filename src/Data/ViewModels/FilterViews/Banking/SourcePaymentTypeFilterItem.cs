/*
 * Pairs a numeric payment type with a display name, and ToString returns that name so item
 * controls without a template show it.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    internal class SourcePaymentTypeFilterItem
    {
        public int PaymentType { get; set; }
        public string PaymentTypeName { get; set; }
        public override string ToString()
        {
            return PaymentTypeName;
        }
    }
}
