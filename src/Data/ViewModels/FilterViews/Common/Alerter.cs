/*
 * Routes error and warning messages either to an attached blinking message control or, when none
 * is attached, to a modal message box. ShowErrorMessage and ShowWarningMessage both pass through
 * ShowMessage, which checks BlinkMessage on every call, so assigning or clearing that property
 * switches the display path at any time.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.API.Reports;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class Alerter
    {
        public RFBlinkyMessage BlinkMessage { get; set; }

        public void ResetMessage()
        {
            // With no blinking control attached there is nothing to hide; a message box already
            // shown is modal and has closed by now.
            if (BlinkMessage == null) return;
            BlinkMessage.Hide();
        }

        public void ShowErrorMessage(String message)
        {
            ShowMessage(Severity.Error, message);
        }

        public void ShowWarningMessage(String message)
        {
            ShowMessage(Severity.Warning, message);
        }

        public void ShowMessage(Severity severity, String message)
        {
            if (BlinkMessage == null)
            {
                // For any severity other than Error or Warning, these defaults stay in place, so
                // the box shows with a null caption and no icon.
                string strMessageType = null;
                MessageBoxImage imgMessageType = MessageBoxImage.None;

                if (severity == Severity.Error)
                {
                    strMessageType = RFStrings.Error;
                    imgMessageType = MessageBoxImage.Hand;
                }
                else if (severity == Severity.Warning)
                {
                    strMessageType = RFStrings.Warning;
                    imgMessageType = MessageBoxImage.Warning;
                }
                MessageBox.Show(message, strMessageType, MessageBoxButton.OK, imgMessageType);

            }
            else
                BlinkMessage.ShowMessage(severity, message);
        }
    }
}
