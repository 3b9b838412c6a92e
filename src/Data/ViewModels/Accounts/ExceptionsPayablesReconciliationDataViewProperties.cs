/*
 * View properties for the payables reconciliation report, adding the ShowTotals flag that the
 * payables view model sets from the rows it loads.
 */
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    [Serializable]
    public class ExceptionsPayablesReconciliationDataViewProperties : ReportDataViewProperties<RFExceptionsPayablesReconciliationDataModel>
    {
        private bool _showTotals;
        public bool ShowTotals
        {
            get { return _showTotals; }
            set
            {
                // The value is stored only when it differs; the setter has no other effect, so a
                // repeated value changes nothing.
                if (_showTotals != value)
                {
                    _showTotals = value;
                }
            }
        }
    }
}
