/*
 * Fills a payroll category type combo box from the data view model's type descriptions, restores
 * the saved choice, and keeps FilterProperties.MarkedPayrollCategoryType in step with what the
 * user picks. The constructor subscribes to SelectionChanged before restoring the saved item, so
 * the restore itself runs the handler and writes the same key back. A filter reset selects the
 * Undefined item.
 */
using System.Linq;

using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Helpers;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for LiabilitiesPayRegisterPayrollCategoryTypesFilterRibbonView.xaml
    /// </summary>
    public partial class LiabilitiesPayRegisterPayrollCategoryTypesFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Passes null through, so DataViewModel is null and the combo stays empty with no handler
        /// attached.
        /// </summary>
        public LiabilitiesPayRegisterPayrollCategoryTypesFilterRibbonView()
            : this(null)
        {
        }

        public LiabilitiesPayRegisterPayrollCategoryTypesFilterRibbonView(IReportDataViewModel dataDVM)
            : base(dataDVM)
        {
            this.InitializeComponent();
            if (DataViewModel == null)
                return;

            foreach (var item in DataViewModel.TypeDescriptionDictionary)
            {
                this.cmbPayrollCategoryTypeControl.Items.Add(item);
            }

            this.cmbPayrollCategoryTypeControl.SelectionChanged += this.cmbPayrollCategoryTypeControl_SelectionChanged;
            // If no item carries the saved key, the combo is left with no selection.
            var savedTypeItem = (from r in this.cmbPayrollCategoryTypeControl.GetItems<CategoryTypeItem>()
                         where r.Key == DataViewModel.FilterProperties.MarkedPayrollCategoryType
                         select r).FirstOrDefault();
            if (savedTypeItem != null)
            {
                this.cmbPayrollCategoryTypeControl.SelectedItem = savedTypeItem;
            }
        }

        /// <summary>
        /// Hides the base property with an as-cast, so this is null when the base holds a model of
        /// another type.
        /// </summary>
        public new LiabilitiesPayRegisterDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel as LiabilitiesPayRegisterDetailDataViewModel; }
        }

        /// <summary>
        /// The handler is subscribed only after the constructor has found DataViewModel non-null,
        /// which is why no null check is made here.
        /// </summary>
        private void cmbPayrollCategoryTypeControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
                return;

            var categoryTypeItem = e.AddedItems[0] as CategoryTypeItem;
            if (categoryTypeItem == null)
                return;

            DataViewModel.FilterProperties.MarkedPayrollCategoryType = categoryTypeItem.Key;
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();

            // If no item has the Undefined key, FirstOrDefault gives null and the selection is
            // cleared. The handler then sees no added items and leaves the filter property
            // unchanged.
            cmbPayrollCategoryTypeControl.SelectedItem =
                cmbPayrollCategoryTypeControl.GetItems<CategoryTypeItem>().FirstOrDefault(r => r.Key == PayrollCategoryType.Undefined);
        }
    }
}
