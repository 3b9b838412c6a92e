/*
 * Carries a changed date range and the financial year it belongs to as routed event data. The base
 * receives null in place of its second argument.
 */
using System;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class FiscalDateRangeChangedRoutedEventArgs : DateRangeChangedRoutedEventArgs
    {
        #region Constructor

        public FiscalDateRangeChangedRoutedEventArgs(RoutedEvent routedEvent, DateTime from, DateTime to, int financialYear)
            : base(routedEvent, null, from, to)
        {
            FinancialYear = financialYear;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Set only by the constructor. ReportFiscalDateRangeFilter passes the fiscal year of the
        /// range's start date.
        /// </summary>
        public int FinancialYear { get; private set; }

        #endregion

    }
}
