using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking
{
    /// <summary>
    /// Interaction logic for MPowerTransactionEnquiryView.xaml
    /// </summary>
    public partial class MPowerTransactionEnquiryView
    {
        /// <summary>
        /// Height in device-independent units given to the header part on every load. It must fit
        /// the title and the eight caption/value rows, or the lower rows are cut off.
        /// </summary>
        private const Int32 _HeaderHeight = 300;

        /// <summary>
        /// Each id must match the RFControlId of an RFTextBlock in the header part. A mismatch on
        /// either side fails silently, and that text block keeps its default content and style.
        /// </summary>
        private const string RFCONTROLID_REPORT_TITLE = "OscReportTitle";

        /// <summary>
        /// Title and Field ids are looked up independently. A caption can therefore show without
        /// its value, or a value without its caption, if only one id matches.
        /// </summary>
        private const string RFCONTROLID_ACCOUNT_NAME_TITLE = "OscBankAccountNameTitle";
        private const string RFCONTROLID_ACCOUNT_NAME_FIELD = "OscBankAccountNameField";

        private const string RFCONTROLID_BSB_NUMBER_TITLE = "OscBsbNumberTitle";
        private const string RFCONTROLID_BSB_NUMBER_FIELD = "OscBsbNumberField";

        private const string RFCONTROLID_BANK_ACCOUNT_NUMBER_TITLE = "OscBankAccountNumberTitle";
        private const string RFCONTROLID_BANK_ACCOUNT_NUMBER_FIELD = "OscBankAccountNumberField";

        private const string RFCONTROLID_CURRENCY_TITLE = "OscCurrencyTitle";
        private const string RFCONTROLID_CURRENCY_FIELD = "OscCurrencyField";

        private const string RFCONTROLID_DATE_FROM_TITLE = "OscDateFromTitle";
        private const string RFCONTROLID_DATE_FROM_FIELD = "OscDateFromField";

        private const string RFCONTROLID_DATE_TO_TITLE = "OscDateToTitle";
        private const string RFCONTROLID_DATE_TO_FIELD = "OscDateToField";

        private const string RFCONTROLID_PRINTED_DATE_TITLE = "OscPrintedDateTitle";
        private const string RFCONTROLID_PRINTED_DATE_FIELD = "OscPrintedDateField";

        private const string RFCONTROLID_PRINTED_TIME_TITLE = "OscPrintedTimeTitle";
        private const string RFCONTROLID_PRINTED_TIME_FIELD = "OscPrintedTimeField";

        /// <summary>
        /// Local variable holding list of controls
        /// </summary>
        private List<ControlElement> _ListControl;
        
        /// <summary>
        /// Filling the header waits for Loaded, because the header part and the base report fields
        /// are not ready during construction.
        /// </summary>
        public MPowerTransactionEnquiryView()
        {
            InitializeComponent();
            // This subscription lives for the life of the view. Loaded can fire again after the
            // view is removed and re-added, which rebuilds and reapplies the header each time.
            Loaded += new RoutedEventHandler(MPowerView_Loaded);
        }

        /// <summary>
        /// This method was overridden for the purpose of hiding Header fields with no value. Otherwise, Company name, Address and Email would be drawn on top of MPower H Header fields.
        /// This is only intended for MPower Header which does not use all ReportHeaderControls.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Only the visibility of the standard fields changes. ReportTitleField.Text and the
            // Style of ReportTitleField and CompanyEmailField are still read later.
            CompanyABNField.Visibility = Visibility.Collapsed;
            CompanyNameField.Visibility = Visibility.Collapsed;
            CompanyAddressField.Visibility = Visibility.Collapsed;
            CompanyEmailField.Visibility = Visibility.Collapsed;
            ReportTitleField.Visibility = Visibility.Collapsed;
            ReportDateField.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// MPower header view initialisation fires when Loaded event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MPowerView_Loaded(Object sender, RoutedEventArgs e)
        {
            // The header height is set before the controls are filled. InitHeaderData must come
            // before OverwriteHeaderLayout, which reads _ListControl and would fail on a null
            // list.
            ViewParts.Header.Height = _HeaderHeight;
            InitHeaderData();
            OverwriteHeaderLayout();
        }

        /// <summary>
        /// All Report Header controls are defined and their names are specifed to be mapped to their Grid.ColumnProperty field
        /// </summary>
        private void InitHeaderData()
        {
            // Recreating the list on each call keeps repeated Loaded events from adding duplicate
            // entries. The header result stays the same on every pass.
            _ListControl = new List<ControlElement>();

            //Report Title
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_REPORT_TITLE,
                    ControlType = ControlType.ReportTitle,
                    ControlValue = ReportTitleField.Text
                });
            
            //Account Name - Title
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_ACCOUNT_NAME_TITLE,
                    ControlType = ControlType.ReportHeaderCaption,
                    ControlValue = "BANK ACCOUNT NAME :"
                });

            //BSB Number - Title
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_BSB_NUMBER_TITLE,
                    ControlType = ControlType.ReportHeaderCaption,
                    ControlValue = "BSB NUMBER :"   
                });

            //Bank Account Number - Title
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_BANK_ACCOUNT_NUMBER_TITLE,
                    ControlType = ControlType.ReportHeaderCaption,
                    ControlValue = "BANK ACCOUNT NUMBER :"
                });

            //Currency - Title
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_CURRENCY_TITLE,
                    ControlType = ControlType.ReportHeaderCaption,
                    ControlValue = "CURRENCY :"
                });

            //Date From - Title
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_DATE_FROM_TITLE,
                    ControlType = ControlType.ReportHeaderCaption,
                    ControlValue = "DATE FROM :"
                });

            //Date To - Title
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_DATE_TO_TITLE,
                    ControlType = ControlType.ReportHeaderCaption,
                    ControlValue = "DATE TO :"
                });

            //Printed Date - Title
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_PRINTED_DATE_TITLE,
                    ControlType = ControlType.ReportHeaderCaption,
                    ControlValue = "DATE PRINTED :"
                });

            //Printed Time - Title
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_PRINTED_TIME_TITLE,
                    ControlType = ControlType.ReportHeaderCaption,
                    ControlValue = "TIME PRINTED :"
                });

            //Account Name - Value
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName =RFCONTROLID_ACCOUNT_NAME_FIELD,
                    ControlType = ControlType.ReportHeaderValue,
                    ControlValue = "EXAMPLE HOLDINGS CO"
                });

            //BSB Number - Value
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_BSB_NUMBER_FIELD,
                    ControlType = ControlType.ReportHeaderValue,
                    ControlValue = "062-001"   
                });

            //Bank Account Number - Value
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_BANK_ACCOUNT_NUMBER_FIELD,
                    ControlType = ControlType.ReportHeaderValue,
                    ControlValue = "123456789"
                });

            //Currency - Value
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_CURRENCY_FIELD,
                    ControlType = ControlType.ReportHeaderValue,
                    ControlValue = "AUD"
                });

            //Date From - Value
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_DATE_FROM_FIELD,
                    ControlType = ControlType.ReportHeaderValue,
                    ControlValue = "1/12/2001"
                });

            //Date To - Value
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_DATE_TO_FIELD,
                    ControlType = ControlType.ReportHeaderValue,
                    ControlValue = "22/12/2001"
                });

            //Printed Date - Value
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_PRINTED_DATE_FIELD,
                    ControlType = ControlType.ReportHeaderValue,
                    ControlValue = "22/12/2001"
                });

            //Printed Time - Value
            _ListControl.Add(
                new ControlElement()
                {
                    ControlName = RFCONTROLID_PRINTED_TIME_FIELD,
                    ControlType = ControlType.ReportHeaderValue,
                    ControlValue = "10:32:49 AM"
                });
        }

        /// <summary>
        /// Defined controls are overwritten with the values set at the time of view initialisation
        /// </summary>
        private void OverwriteHeaderLayout()
        {
            //ReportHeader view parts are all intance of RFTextBlock. Fetch all child from MPower header
            List<RFTextBlock> controls = VALNEVIK.Huxley.UI.Utilities.VisualTreeHelperEx.GetChildsByType<RFTextBlock>(ViewParts.Header, true);

            // Text blocks with an empty RFControlId, or an id not listed, are skipped untouched.
            // If the header holds no RFTextBlock at all, the loop does nothing and the footer is
            // still hidden.
            foreach (RFTextBlock control in controls)
            {
                //Check for controls 
                if (!String.IsNullOrEmpty(control.RFControlId))
                {
                    //fetch control element object
                    ControlElement controlElement = _ListControl.Where(x => x.ControlName == control.RFControlId).FirstOrDefault();
                    // A null here means no entry has this control's name. Duplicate ids in the
                    // header all receive the first matching entry.
                    if (controlElement != null)
                    {
                        //Set Control value
                        switch (controlElement.ControlType)
                        {
                            //Header - Report Title
                            case ControlType.ReportTitle:
                                // The title is the value ReportTitleField.Text held when
                                // InitHeaderData ran. Later changes to that field do not reach
                                // this control.
                                control.Text = controlElement.ControlValue;
                                //Copy Style from Standard HEader ReportTitleField
                                control.Style = ReportTitleField.Style;
                                break;
                            //Header - Type of ReportHeaders that is enclosed in Grid with column index 0
                            case ControlType.ReportHeaderCaption:
                                // Captions and values get the same style. The separate ControlType
                                // only records which kind each entry is.
                                control.Text = controlElement.ControlValue;
                                //Copy Style from Standard HEader CompanyEmailField
                                control.Style = CompanyEmailField.Style;
                                break;
                            //Header - Type of ReportHeaders that is enclosed in Grid with column index >= 1
                            case ControlType.ReportHeaderValue:
                                control.Text = controlElement.ControlValue;
                                //Copy Style from Standard HEader CompanyEmailField
                                control.Style = CompanyEmailField.Style;
                                break;
                        }
                    }
                }
            }
            // Placed after the loop so the footer is collapsed whether or not any header control
            // was matched.
            ViewParts.Footer.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Override method to for uncessary drill downs
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="dataModel"></param>
        /// <returns></returns>
        protected override bool IsCellDrilldownEnable(String columnName, Object dataModel)
        {
            // Returning false turns off drill-down for all cells, regardless of column name or
            // data model.
            return false;
        }

        /// <summary>
        /// Defition of different for  ReportHeader controls. 
        /// </summary>
        private class ControlElement
        {
            /// <summary>
            /// Control Name
            /// </summary>
            public string ControlName { get; set; }
            /// <summary>
            /// Control type = ReportTitle or ReportHeaderCaption or ReportHeaderValue
            /// </summary>
            public ControlType ControlType { get; set; }
            /// <summary>
            /// Control value
            /// </summary>
            public string ControlValue { get; set; }
        }

        /// <summary>
        /// Defition of different ReportHeader controls. 
        /// </summary>
        private enum ControlType
        {
            /// <summary>
            /// Any new value needs its own case in the OverwriteHeaderLayout switch. Otherwise
            /// controls of that type are matched but never written.
            /// </summary>
            ReportTitle,
            ReportHeaderCaption,
            ReportHeaderValue,
        }
    }
}
