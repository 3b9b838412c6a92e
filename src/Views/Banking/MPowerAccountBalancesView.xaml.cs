/*
 * Replaces the standard report header with a bank-account header built when the view loads. The
 * base company and title fields are hidden. On Loaded, the header area is resized and a list of
 * control-name, kind and text entries is built. Every text block in the header whose control id
 * matches an entry then gets that entry's text and a style borrowed from the hidden base fields.
 * The footer is hidden and cell drill-down is turned off. The list must be built before the header
 * is rewritten, which the Loaded handler ensures by calling the two steps in that order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.UI.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking
{
    public partial class MPowerAccountBalancesView : ReportView
    {
        #region Variables

        /// <summary>
        /// Header height in device-independent units, applied to the header part on every Loaded
        /// event.
        /// </summary>
        private const int _HeaderHeight = 300;

        /// <summary>
        /// Each id must equal the RFControlId set on a header text block; a block whose id matches
        /// none of these is left as it is.
        /// </summary>
        private const string RFCONTROLID_REPORT_TITLE = "OscReportTitle";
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
        /// Rebuilt on every Loaded event and null until the first one, so OverwriteHeaderLayout
        /// needs InitHeaderData to run first.
        /// </summary>
        private List<ControlElement> _ListControl;

        /// <summary>
        /// Selects which hidden base field lends its style to a header text block.
        /// </summary>
        private enum ControlType
        {
            ReportTitle,
            ReportHeaderCaption,
            ReportHeaderValue
        }

        private class ControlElement
        {
            public string ControlName { get; set; }
            public ControlType ControlType { get; set; }
            public string ControlValue { get; set; }
        }

        #endregion Variables

        #region Constructor

        public MPowerAccountBalancesView()
        {
            InitializeComponent();

            // Header work runs on Loaded rather than in the constructor, since it searches the
            // header's visual children. WPF can raise Loaded more than once, and each time the
            // list is rebuilt and reapplied.
            this.Loaded += new RoutedEventHandler(MPowerView_Loaded);
        }

        private void MPowerView_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewParts.Header.Height = _HeaderHeight;

            this.InitHeaderData();
            this.OverwriteHeaderLayout();
        }

        #endregion Constructor

        #region Overrides of Base

        protected override void SetBaseReportFields()
        {
            // Hiding rather than collapsing keeps these fields' layout space, and their text and
            // style can still be read by InitHeaderData and OverwriteHeaderLayout.
            CompanyABNField.Visibility = Visibility.Hidden;
            CompanyNameField.Visibility = Visibility.Hidden;
            CompanyAddressField.Visibility = Visibility.Hidden;
            CompanyEmailField.Visibility = Visibility.Hidden;
            ReportTitleField.Visibility = Visibility.Hidden;
            ReportDateField.Visibility = Visibility.Hidden;
        }

        private void InitHeaderData()
        {
            this._ListControl = new List<ControlElement>();
            // The title entry copies whatever text the hidden title field holds when Loaded fires,
            // so the new header shows the base report title.
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_REPORT_TITLE, ControlType = ControlType.ReportTitle, ControlValue = this.ReportTitleField.Text });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_ACCOUNT_NAME_TITLE, ControlType = ControlType.ReportHeaderCaption, ControlValue = "BANK ACCOUNT NAME :" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_BSB_NUMBER_TITLE, ControlType = ControlType.ReportHeaderCaption, ControlValue = "BSB NUMBER :" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_BANK_ACCOUNT_NUMBER_TITLE, ControlType = ControlType.ReportHeaderCaption, ControlValue = "BANK ACCOUNT NUMBER :" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_CURRENCY_TITLE, ControlType = ControlType.ReportHeaderCaption, ControlValue = "CURRENCY :" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_DATE_FROM_TITLE, ControlType = ControlType.ReportHeaderCaption, ControlValue = "DATE FROM :" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_DATE_TO_TITLE, ControlType = ControlType.ReportHeaderCaption, ControlValue = "DATE TO :" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_PRINTED_DATE_TITLE, ControlType = ControlType.ReportHeaderCaption, ControlValue = "DATE PRINTED :" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_PRINTED_TIME_TITLE, ControlType = ControlType.ReportHeaderCaption, ControlValue = "TIME PRINTED :" });

            // Value entries carry fixed literal text; nothing here reads from the data view model.
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_ACCOUNT_NAME_FIELD, ControlType = ControlType.ReportHeaderValue, ControlValue = "CLEARWATER PTYLTD2" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_BSB_NUMBER_FIELD, ControlType = ControlType.ReportHeaderValue, ControlValue = "062-001" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_BANK_ACCOUNT_NUMBER_FIELD, ControlType = ControlType.ReportHeaderValue, ControlValue = "123456789" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_CURRENCY_FIELD, ControlType = ControlType.ReportHeaderValue, ControlValue = "AUD" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_DATE_FROM_FIELD, ControlType = ControlType.ReportHeaderValue, ControlValue = "1/12/2001" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_DATE_TO_FIELD, ControlType = ControlType.ReportHeaderValue, ControlValue = "22/12/2001" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_PRINTED_DATE_FIELD, ControlType = ControlType.ReportHeaderValue, ControlValue = "22/12/2001" });
            this._ListControl.Add(new ControlElement { ControlName = RFCONTROLID_PRINTED_TIME_FIELD, ControlType = ControlType.ReportHeaderValue, ControlValue = "10:32:49 AM" });
        }

        private void OverwriteHeaderLayout()
        {
			// Collects the RFTextBlock elements below the header part as this helper returns them;
			// each one is matched to at most one entry.
			IEnumerable<RFTextBlock> ListTextBlock = VisualTreeHelperEx.GetChildsByType<RFTextBlock>(this.ViewParts.Header, true);
            ControlElement currentElement;
            foreach (RFTextBlock children in ListTextBlock)
            {
                if (!string.IsNullOrEmpty(children.RFControlId))
                {
                    // Takes the first entry with that name, so if two entries shared a name only
                    // the earlier one would apply. Blocks with no matching entry keep their markup
                    // text and style.
                    currentElement = this._ListControl.Where(x => x.ControlName == children.RFControlId).FirstOrDefault();
                    if (currentElement != null)
                    {
                        // The title gets the title field's style; captions and values both take
                        // the company email field's style, so they differ only in text.
                        switch (currentElement.ControlType)
                        {
                            case ControlType.ReportTitle:
                                children.Text = currentElement.ControlValue;
                                children.Style = this.ReportTitleField.Style;
                                break;

                            case ControlType.ReportHeaderCaption:
                                children.Text = currentElement.ControlValue;
                                children.Style = this.CompanyEmailField.Style;
                                break;

                            case ControlType.ReportHeaderValue:
                                children.Text = currentElement.ControlValue;
                                children.Style = this.CompanyEmailField.Style;
                                break;
                        }
                    }
                }
            }
            // Hidden after the loop on every load, so the footer keeps its layout space but shows
            // nothing.
            this.ViewParts.Footer.Visibility = Visibility.Hidden;
        }


        /// <summary>
        /// The result ignores both arguments, so every cell in every row is treated the same.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // No drill down
            return false;
        }

        #endregion
    }
}
