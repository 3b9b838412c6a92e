/*
 * Report view for reportable contractor payments that fills group footers with a label and
 * currency totals. The constructor attaches a Calc handler to each footer; subtotal and
 * grand-total footers run the same recursive Sum over amount paid, tax paid and tax withheld,
 * differing only in which group they receive. The report header shows the date range taken from
 * the view model.
 */
using System.Windows;
using System.Windows.Data;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.ContractorPayments;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.ContractorPayments
{
    public partial class ReportablePaymentsView
        : ReportView
    {
        /// <summary>
        /// Hides the base property with a typed view; null when the base model is another type.
        /// </summary>
        protected new ReportablePaymentsDataViewModel DataViewModel
        {
            get { return base.DataViewModel as ReportablePaymentsDataViewModel; }
        }

        public ReportablePaymentsView()
        {
            InitializeComponent();

            footerSupplierName.Calc += footerSupplierName_Calc;
            //Sub Totals
            footerAmtSubTotal.Calc += (sender, e) =>
            {
                // Formats with the "c" specifier, so the currency symbol and separators follow the
                // current culture.
                e.CalculationOutput = Sum(e.Group, "AmountPaid").ToString("c");
            };
            footerTaxSubTotal.Calc += (sender, e) =>
            {
                e.CalculationOutput = Sum(e.Group, "TaxPaid").ToString("c");
            };
            footerTaxWithheldSubTotal.Calc += (sender, e) =>
            {
                e.CalculationOutput = Sum(e.Group, "TaxWithheld").ToString("c");
            };
            //Grand Totals
            footerAmtGrandTotal.Calc += (sender, e) =>
            {
                e.CalculationOutput = Sum(e.Group, "AmountPaid").ToString("c");
            };
            footerTaxGrandTotal.Calc += (sender, e) =>
            {
                e.CalculationOutput = Sum(e.Group, "TaxPaid").ToString("c");
            };
            footerTaxWithheldGrandTotal.Calc += (sender, e) =>
            {
                e.CalculationOutput = Sum(e.Group, "TaxWithheld").ToString("c");
            };
        }

        /// <summary>
        /// Does nothing until a matching view model is attached.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
                return;

            this.SetReportDateRangeField(DataViewModel.GetFromDate(), DataViewModel.GetToDate());
        }

        void footerSupplierName_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Empty or missing groups leave the footer text unchanged.
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // The label is written only for groups keyed by a card model; other groupings keep
            // their default text.
            if (e.Group.Name is RFCardDataModel)
                e.CalculationOutput = "Reportable Total:";
        }

        /// <summary>
        /// Adds the named field over a group, recursing into nested groups; e.g. two subgroups with
        /// AmountPaid rows of 10 and 5 total 15. Items of other types and unknown field names add
        /// nothing, so an unrecognised name yields 0.
        /// </summary>
        static decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal total;
            total = 0;

            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                    total += Sum(item as CollectionViewGroup, fieldName);
                else if (item is RFReportablePaymentsDataModel)
                {
                    RFReportablePaymentsDataModel dataModel = (RFReportablePaymentsDataModel)item;
                    switch (fieldName)
                    {
                        case "AmountPaid":
                            {
                                total += dataModel.AmountPaid;
                                break;
                            }
                        case "TaxPaid":
                            {
                                total += dataModel.TaxPaid;
                                break;
                            }
                        case "TaxWithheld":
                            {
                                total += dataModel.TaxWithheld;
                                break;
                            }
                    }
                }
            }

            return total;
        }
    }
}
