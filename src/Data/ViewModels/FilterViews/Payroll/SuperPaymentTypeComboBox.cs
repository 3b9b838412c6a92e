/*
 * A ribbon combo box listing the superannuation payment types from a fixed map, one item per
 * entry, that exposes the current choice as the enum value. It starts on All and returns to it on
 * reset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;
using VALNEVIK.Huxley.ApplicationServices.ImportExport;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    class SuperPaymentTypeComboBox : RFRibbonComboBox
    {
        /// <summary>
        /// Items are added by enumerating this map, and the setter finds indexes by position in
        /// Keys, so both rely on the same enumeration order.
        /// </summary>
        private static readonly Dictionary<SuperannuationPaymentsType, string> SuperPaymentTypes = new Dictionary<SuperannuationPaymentsType, string> 
            {
                {SuperannuationPaymentsType.All, "All"},
                {SuperannuationPaymentsType.PayLiabilities, "Pay Liabilities"},
                {SuperannuationPaymentsType.PaySuperannuation, "Pay Superannuation"}
            };

        public SuperPaymentTypeComboBox()
        {
            // Names the item property that SelectedValue reads, so SelectedValue yields the enum
            // rather than the item.
            SelectedValuePath = "SuperannuationPaymentType";

            foreach (var item in SuperPaymentTypes)
            {
               Items.Add(new SuperPaymentTypeFilterItem(item.Key, item.Value));
            }

            ResetControl();
        }

        public SuperannuationPaymentsType SelectedSuperPaymentType
        {
            set
            {
                // Example: PaySuperannuation is third in Keys, so SelectedIndex becomes 2, which
                // is the item added from that same entry.
                SelectedIndex = SuperPaymentTypes.Keys.FirstIndexOf(x => x == value);
            }

            // Reads the enum carried by the currently selected item.
            get { return GetSelectedItem<SuperPaymentTypeFilterItem>().SuperannuationPaymentType; }
        }

        public void ResetControl()
        {
            SelectedSuperPaymentType = SuperannuationPaymentsType.All;
        }
    }
}
