using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollDeductionCategoryListView.xaml
    /// </summary>
    public partial class PayrollDeductionCategoryListView : Views.Base.ReportView
    {
        /// <summary>
        /// Each field is a column declared in the XAML and bound by name, so renaming one breaks
        /// the link to its column.
        /// </summary>
        internal ReportColumn ID;
        internal ReportColumn Description;
        internal ReportColumn BasisType;
        internal ReportColumn BasisAmount;
        internal ReportColumn BasisPercentage;
        internal ReportColumn BasisPeriod;
        internal ReportColumn LimitType;
        internal ReportColumn LimitAmount;
        internal ReportColumn LimitPercentage;
        internal ReportColumn LimitPeriod;

        public PayrollDeductionCategoryListView()
        {
            this.InitializeComponent();
        }
    }
}
