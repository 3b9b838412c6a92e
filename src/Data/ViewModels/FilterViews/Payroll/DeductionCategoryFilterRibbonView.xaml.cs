/*
 * Fills a calculation-basis combo box with an "All" entry followed by the values from
 * RFDeductionCategoryDataModel.GetCalculationBasisList. It selects the basis already held in the
 * view model's filter properties, or "All" when none is held, and writes each later choice back to
 * FilterProperties.CalculationBasis. "All" is the only entry that maps to a null filter value, so
 * null and "All" mean the same state in both directions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for DeductionCategoryFilterRibbonView.xaml
    /// </summary>
    public partial class DeductionCategoryFilterRibbonView: ReportPrimaryFiltersView
    {

        #region Initialization


        /// <summary>
        /// Chains with a null view model, so DataViewModel is null and the selection handler
        /// returns without touching any filter.
        /// </summary>
        public DeductionCategoryFilterRibbonView() : this(null) { }

        public DeductionCategoryFilterRibbonView(IReportDataViewModel deductionDVM)
            : base(deductionDVM)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates cmbCalculationBasis.
            InitialiseFilterItems();
        }

        /// <summary>
        /// The view model revealed in the correct 
        /// type for use in this view
        /// </summary>
        public new PayrollDeductionCategoryDataViewModel DataViewModel
        {
            get
            {
                // The as-cast gives null for a null or differently typed base view model, which is
                // why every caller checks for null first.
                return base.DataViewModel as PayrollDeductionCategoryDataViewModel;
            }
        }

        private void InitialiseFilterItems()
        {
            // Doubles as the default selection and is replaced by the stored basis when one
            // exists.
            var allItems = "All";

            cmbCalculationBasis.Items.Add(allItems);
            foreach (var item in RFDeductionCategoryDataModel.GetCalculationBasisList())
            {
                cmbCalculationBasis.Items.Add(item);
            }

            if (DataViewModel != null && DataViewModel.FilterProperties.CalculationBasis != null)
            {
                allItems = DataViewModel.FilterProperties.CalculationBasis;
            }           

            cmbCalculationBasis.SelectedItem = allItems;
        }

        #endregion        

        #region Eventtto hanlers
        public override void OnFiltersReset()
        {
            base.OnFiltersReset();           
            cmbCalculationBasis.SelectedItem = "All";
        }

        private void cmbCalculationBasis_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataViewModel == null) return;

            if (e.AddedItems.Count == 0) return;

            var calBasis = e.AddedItems[0] as string;

            if (calBasis == null) return;

            // ToUpper makes the comparison case-insensitive, so "All" or "all" both clear the
            // filter to null; any other string is stored unchanged.
            DataViewModel.FilterProperties.CalculationBasis = calBasis.ToUpper().Equals("ALL") ? null : calBasis;
        }

        #endregion
    }
}
