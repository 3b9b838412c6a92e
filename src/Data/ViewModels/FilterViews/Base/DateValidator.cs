/*
 * Decides whether a nullable date may be accepted and reports why not through an Alerter, which is
 * created on first use unless one is assigned. IsDateChangeAllowed first clears the alerter's
 * message and LastDateRestrictionHitted. It then rejects a missing date unless IsValidEmpty is
 * set, rejects dates outside the fixed range, and runs each configured restriction through
 * DateValidation.Instance in order. After a call, callers can read LastDateRestrictionHitted to
 * see which restriction failed or warned.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base
{
    public class DateValidator
    {
        /// <summary>
        /// Backing field for MessageAlerter; it stays null until the getter first reads it.
        /// </summary>
        private Alerter _MessageAlerter;
        //Default set to 'False' cause we want the user to input the valid date up on the day of validation. otherwise, treat empty date as valid in some places
        public bool IsValidEmpty { get; set; }
        public IEnumerable<DateRestrictionType> DateRestrictions { get; set; }

        public Alerter MessageAlerter
        {
            get
            {
                return _MessageAlerter ?? (_MessageAlerter = new Alerter());
            }
            set
            {
                _MessageAlerter = value;
            }
        }
        
        /// <summary>
        /// Holds the restriction that failed or warned on the latest call, or None. If several
        /// restrictions warn, the last one checked wins.
        /// </summary>
        public DateRestrictionType LastDateRestrictionHitted;

        public bool IsDateChangeAllowed(DateTime? dateValue)
        {
            // Treats the date as not a from-date and shows messages.
            return IsDateChangeAllowed(dateValue, false, true);
        }

        public bool IsDateChangeAllowed(DateTime? dateValue, bool isFromDate)
        {
            return IsDateChangeAllowed(dateValue, isFromDate, true);
        }

        public bool IsDateChangeAllowed(DateTime? dateValue, bool isFromDate, bool showErrorMsg)
        {
            // Clearing first means a passing call leaves no stale message or restriction from an
            // earlier call.
            MessageAlerter.ResetMessage();
            LastDateRestrictionHitted = DateRestrictionType.None;

            if (!IsValidEmpty && !dateValue.HasValue)
            {
                if (showErrorMsg)
                {
                    MessageAlerter.ShowErrorMessage(RFStrings.Msg_EnterValidDate);
                }
                
                return false;
            }

            // 1753-01-01 is allowed and 9999-01-01 is not; for example, 9998-12-31 passes. A null
            // date skips this check.
            if ((dateValue.HasValue && dateValue.Value < new DateTime(1753,1,1)) ||
                (dateValue.HasValue && dateValue.Value >= new DateTime(9999, 1, 1)))
            {
                if (showErrorMsg)
                {
                    MessageAlerter.ShowErrorMessage(RFStrings.ErrMsg_DateMinMax);
                }
                
                return false;    
            }

            // A null date gets here only when IsValidEmpty is true; it skips the restrictions and
            // returns true.
            if (DateRestrictions != null && dateValue != null)
            {
                foreach (var restriction in DateRestrictions)
                {
                    var result = DateValidation.Instance.Validate(restriction, dateValue.Value, isFromDate);
                    bool isValid = result.IsValid;
                    bool isWarning = result.IsWarning;
                    string errorMsg = result.Message;

                    // A warning does not stop the loop, so later restrictions are still checked.
                    // The first failure returns false at once.
                    if (!isValid)
                    {
                        LastDateRestrictionHitted = restriction;
                        if (showErrorMsg)
                        {
                            ShowMessage(errorMsg);
                        }
                    }
                    else if (isWarning)
                    {
                        LastDateRestrictionHitted = restriction;
                        if (showErrorMsg)
                        {
                            ShowWarningMessage(errorMsg);
                        }
                    }

                    if (!isValid)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public void ShowMessage(string errorMessage)
        {
            MessageAlerter.ShowErrorMessage(errorMessage);
        }

        public void ShowWarningMessage(string errorMessage)
        {
            MessageAlerter.ShowWarningMessage(errorMessage);
        }
    }
}
