#region Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Microsoft.Windows.Controls.Ribbon;

    using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
    using VALNEVIK.Huxley.RF.Reports.Utils;
    using VALNEVIK.Huxley.Utilities;

    #endregion

    /// <summary>
    /// IDRangeFilter.xaml.
    /// </summary>
    public partial class IDRangeFilter : UserControl, IRibbonControl, IFilterSetControl
    {
        #region Fields

        private readonly Alerter MsgAlerter = new Alerter();

        private bool _AutoPadZeroForNum = true;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///  Initializes a new instance of the <see cref="IDRangeFilter" /> class.
        /// </summary>
        public IDRangeFilter()
        {
            this.InitializeComponent();
            this.MsgAlerter.BlinkMessage = this.bmIdRange;
            // Both boxes share one handler, so padding and range validation run whenever either
            // box loses focus.
            this.txtIDFrom.PreviewLostKeyboardFocus += this.OnPreviewLostKeyboardFocus;
            this.txtIDTo.PreviewLostKeyboardFocus += this.OnPreviewLostKeyboardFocus;
        }

        /// <summary>
        /// Handles the PreviewLostKeyboardFocus event of the ID text boxes.
        /// </summary>
        private void OnPreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var txtVal = ((TextBox)sender).Text;

            // Only all-digit text is padded, so mixed IDs keep their typed form and still compare
            // as strings in Validate.
            if (this.AutoPadZeroForNum && StringUtility.IsDigit(txtVal))
            {
                ((TextBox)sender).Text = FormatHelper.FormatTransactionId(txtVal, false);
            }

            // Validation runs after padding so the range check sees the padded text now in the
            // box.
            this.Validate();
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Used to setting default focus
        /// </summary>
        public void Focus()
        {
            this.txtIDFrom.Focus();
        }

        #endregion

        #region Enums

        /// <summary>
        /// List of filter mapping attributes for this view model
        /// </summary>
        public enum MappingKeys
        {
            /// <summary>
            /// ID from field
            /// </summary>
            IDFrom,

            /// <summary>
            /// ID To value
            /// </summary>
            IDTo
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [automatic pad zero for number].
        /// </summary>
        /// <value>
        /// <c>true</c> if [automatic pad zero for number]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoPadZeroForNum
        {
            get
            {
                return this._AutoPadZeroForNum;
            }

            set
            {
                this._AutoPadZeroForNum = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID from.
        /// </summary>
        /// <value>
        /// The ID from.
        /// </value>
        [FieldMapper(MappingKeys.IDFrom)]
        public string IDFrom
        {
            get
            {
                // A blank box is mapped to the default value rather than returned as typed
                // whitespace.
                return this.txtIDFrom.Text.DefaultWhenBlank();
            }

            set
            {
                this.txtIDFrom.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID to.
        /// </summary>
        /// <value>
        /// The ID to.
        /// </value>
        [FieldMapper(MappingKeys.IDTo)]
        public string IDTo
        {
            get
            {
                return this.txtIDTo.Text.DefaultWhenBlank();
            }

            set
            {
                this.txtIDTo.Text = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IDRangeFilter" /> has filters.
        /// </summary>
        /// <value> <c>true</c> if this instance has filters; otherwise, <c>false</c>. </value>
        public bool HasFilters
        {
            get
            {
                // Either end being filled counts as an active filter; an open-ended range is
                // allowed.
                return !this.IDFrom.IsBlank() || !this.IDTo.IsBlank();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validate correct Ranges, Valid amounts Max to the value from ..
        /// </summary>
        /// <returns>
        /// true if all value good
        /// </returns>
        public bool Validate()
        {
            // The message is cleared first so an earlier range error does not stay visible once
            // the range becomes valid or partly blank.
            this.MsgAlerter.ResetMessage();
            var fromText = this.txtIDFrom.Text.Trim();
            var toText = this.txtIDTo.Text.Trim();

            // We dont bother to check if one of the values is blank
            if (string.IsNullOrEmpty(fromText) || string.IsNullOrEmpty(toText))
            {
                return true;
            }

            // Numeric IDs are compared by value because string order would put "9" after "10";
            // mixed or alphabetic IDs fall back to ordinal-culture string comparison below.
            if (StringUtility.IsDigit(fromText) && StringUtility.IsDigit(toText))
            {
                if (Convert.ToDouble(fromText) > Convert.ToDouble(toText))
                {
                    this.MsgAlerter.ShowErrorMessage("The FROM value for ID No. is greater than the TO value.");
                    return false;
                }
            }
            else if (fromText.CompareTo(toText) > 0)
            {
                this.MsgAlerter.ShowErrorMessage("The FROM value for ID No. is greater than the TO value.");
                return false;
            }

            return true;
        }

        #endregion
    }
}
