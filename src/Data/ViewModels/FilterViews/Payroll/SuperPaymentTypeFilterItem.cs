/*
 * A combo box item that shows a label as its content and carries the superannuation payment type
 * it stands for.
 */
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    public class SuperPaymentTypeFilterItem : ComboBoxItem
    {
        public SuperannuationPaymentsType SuperannuationPaymentType { get; private set; } 
 
        public SuperPaymentTypeFilterItem(SuperannuationPaymentsType paymentType, string typeStr)
        {
            Content = typeStr;
            SuperannuationPaymentType = paymentType;
        }

        public override string ToString()
        {
            // Returns the label text that was set as Content in the constructor.
            return Content.ToString();
        }
    }
}
