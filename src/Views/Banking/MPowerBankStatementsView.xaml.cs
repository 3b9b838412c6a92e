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
    /// Interaction logic for MPowerBankStatementsView.xaml
    /// </summary>
    public partial class MPowerBankStatementsView
    {
        /// <summary>
        /// Height in device-independent units given to the header part on every load. It must leave
        /// room for the title plus the eight caption/value rows, or the lower rows are clipped.
        /// </summary>
        private const Int32 _HeaderHeight = 300;

        /// <summary>
        /// These ids must equal the RFControlId of RFTextBlocks inside the header part. A renamed
        /// id on either side raises no error; that text block just keeps its own text and style.
        /// </summary>
        private const string RFCONTROLID_REPORT_TITLE = "OscReportTitle";

        /// <summary>
        /// Each header line is a Title/Field pair. Captions and values are matched to controls
        /// separately, so a pair can be half filled if only one id matches.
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
        /// The header is filled from Loaded rather than here. The header part and the base report
        /// fields are only usable once the view is in the visual tree.
        /// </summary>
        public MPowerBankStatementsView()
        {
            InitializeComponent();
            // The handler is attached once and never removed. WPF can raise Loaded more than once
            // (for example after the view is re-parented), and each time the header is rebuilt
            // from scratch.
            Loaded += new RoutedEventHandler(MPowerView_Loaded);
        }

        /// <summary>
        /// This method was overridden for the purpose of hiding Header fields with no value. Otherwise, Company name, Address and Email would be drawn on top of MPower H Header fields.
        /// This is only intended for MPower Header which does not use all ReportHeaderControls.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Collapsing these only hides the standard header fields. Their Text and Style are
            // still read later, for the title value and for the copied styles.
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
            // Order matters. The height is set first so the header part has its final size.
            // InitHeaderData must run before OverwriteHeaderLayout, because the overwrite reads
            // _ListControl and would throw on a null list.
            ViewParts.Header.Height = _HeaderHeight;
            InitHeaderData();
            OverwriteHeaderLayout();
        }

        /// <summary>
        /// All Report Header controls are defined and their names are specifed to be mapped to their Grid.ColumnProperty field
        /// </summary>
        private void InitHeaderData()
        {
            // A new list on every call means a repeated Loaded replaces the entries rather than
            // adding duplicates. The same header result is produced each time.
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
                    ControlName = RFCONTROLID_ACCOUNT_NAME_FIELD,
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
            
            // Controls with no RFControlId, or with an id not in _ListControl, are left unchanged.
            // An empty search result means nothing in the header is rewritten, but the footer is
            // still collapsed.
            foreach (RFTextBlock control in controls)
            {
                //Check for controls 
                if (!String.IsNullOrEmpty(control.RFControlId))
                {
                    //fetch control element object
                    ControlElement controlElement = _ListControl.Where(x => x.ControlName == control.RFControlId).FirstOrDefault();
                    // FirstOrDefault returns the first entry with a matching name, or null when
                    // none matches. If several text blocks share one id, they all get the same
                    // text and style.
                    if (controlElement != null)
                    {
                        //Set Control value
                        switch(controlElement.ControlType)
                        {
                            //Header - Report Title
                            case ControlType.ReportTitle:
                                // The title text comes from ReportTitleField.Text as it was when
                                // InitHeaderData ran. A title set on that field afterwards is not
                                // copied across.
                                control.Text = controlElement.ControlValue;
                                //Copy Style from Standard HEader ReportTitleField
                                control.Style = ReportTitleField.Style; 
                                break;
                            //Header - Type of ReportHeaders that is enclosed in Grid with column index 0
                            case ControlType.ReportHeaderCaption:
                                // Captions and values are handled the same way. They differ only
                                // in the ControlType they carry.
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
            // This is done after the loop so the footer is hidden even when no header control
            // matched.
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
            // Drill-down is off for every cell, whatever the column or data row.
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
            /// A value added here also needs a case in the OverwriteHeaderLayout switch. Without
            /// one, matched controls of that type are skipped silently.
            /// </summary>
            ReportTitle,
            ReportHeaderCaption,
            ReportHeaderValue,
        }
    }
}
