// Stand-in for the host's ribbon controls and localised strings (VALNEVIK.Huxley.RF.Core.Presentation, .Controls).
using System.Windows;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Core.Presentation
{
    /// <summary>Captioned group of controls on a report ribbon.</summary>
    public class RFRibbonGroupBox : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(RFRibbonGroupBox), new PropertyMetadata(null));

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
    }
}

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls
{
    /// <summary>Looks up a localised string by key; the stand-in returns the key.</summary>
    public class RFLocalisationStringProvider
    {
        public string this[string key]
        {
            get { return key; }
        }
    }

    /// <summary>Localised strings used by the XAML views (x:Static); the stand-in values are the keys.</summary>
    public static class RFLocalisationStrings
    {
        public const string ADDSRT_CURRENCIES = "ADDSRT_CURRENCIES";
        public const string COMMON_STRING_AMOUNT = "COMMON_STRING_AMOUNT";
        public const string COMMON_STRING_CUSTOMER_PO_FROM = "COMMON_STRING_CUSTOMER_PO_FROM";
        public const string COMMON_STRING_CUSTOMER_PO_TO = "COMMON_STRING_CUSTOMER_PO_TO";
        public const string COMMON_STRING_INVOICENUM = "COMMON_STRING_INVOICENUM";
        public const string REPORT_COMMON_FILTERBYSALEPURCHASESTATUS = "REPORT_COMMON_FILTERBYSALEPURCHASESTATUS";
        public const string REPORT_COMMON_INCLUDEZEROBALANCEACCOUNTS = "REPORT_COMMON_INCLUDEZEROBALANCEACCOUNTS";
        public const string REPORT_FILTERBYTXN = "REPORT_FILTERBYTXN";
        public const string REPORT_SHARED_SHIPPINGMETHOD_LABEL_AD = "REPORT_SHARED_SHIPPINGMETHOD_LABEL_AD";
        public const string REPORT_TAXCODEEXCEPTON_ADDTAB_TXN = "REPORT_TAXCODEEXCEPTON_ADDTAB_TXN";
        public const string REPORT_TAXCODEEXCEPTON_SHOW = "REPORT_TAXCODEEXCEPTON_SHOW";
        public const string UI_REPORTSTABCONTROL_CATEGORIES = "UI_REPORTSTABCONTROL_CATEGORIES";
        public const string UI_REPORTSTABCONTROL_EMPLOYEES = "UI_REPORTSTABCONTROL_EMPLOYEES";
        public const string UI_REPORTSTABCONTROL_REFERRAL = "UI_REPORTSTABCONTROL_REFERRAL";

        /// <summary>Indexer source for bindings such as Path=[KEY].</summary>
        public static readonly RFLocalisationStringProvider STRINGPROVIDER = new RFLocalisationStringProvider();
    }
}
