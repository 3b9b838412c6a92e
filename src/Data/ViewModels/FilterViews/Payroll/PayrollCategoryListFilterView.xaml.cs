/*
 * Binds a payroll category selection control to the PayrollCategories filter of a
 * PayrollSummaryDataViewModel held in DataVM. On construction and on each browse the saved ids are
 * copied into the control. A change stores null for "All" (and resets the control), the ids for a
 * non-empty selection, or an empty array otherwise. OnFiltersReset here clears the control but
 * does not itself change PayrollCategories.
 */
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollCategoryListFilterView.xaml
    /// </summary>
    public partial class PayrollCategoryListFilterView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// This constructor subscribes no handlers and sets no DataVM, so selections made in it are
        /// not stored anywhere.
        /// </summary>
        public PayrollCategoryListFilterView()
        {
            InitializeComponent();
        }

        private PayrollSummaryDataViewModel DataVM { get; set; }

        public PayrollCategoryListFilterView(PayrollSummaryDataViewModel dataDVM)
            : base(dataDVM)
        {
            InitializeComponent();
            DataVM = dataDVM;

            if (DataVM != null)
            {
                // Unlike the ribbon views, the saved ids are assigned even when null or empty.
                selCategoryControl.PreSelectedIds = DataVM.FilterProperties.PayrollCategories;
            }

            // Handlers are attached even when DataVM is null; each handler checks DataVM itself.
            selCategoryControl.EntitySelectionChanged += selCategoryControl_EntitySelectionChanged;
            selCategoryControl.EntitySelectionBrowseButtonClicked += selCategoryControl_EntitySelectionBrowseButtonClicked;
        }

        void selCategoryControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            if (DataVM != null)
            {
                selCategoryControl.PreSelectedIds = DataVM.FilterProperties.PayrollCategories;
            }
        }


        void selCategoryControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataVM != null)
            {
                var ids = args.EntitySelection.SelectedEntityIds;

                // For example, a selection of ids 4 and 9 stores {4, 9}, while "All" stores null
                // so no category restriction is held.
                if (args.EntitySelection.SelectionType == Reports.Data.ViewModels.FilterViews.Common.EntitySelectionType.All)
                {
                    DataVM.FilterProperties.PayrollCategories = null;
                    selCategoryControl.ResetControl();
                }
                else if ((ids != null) && (ids.Count() > 0))
                {
                    DataVM.FilterProperties.PayrollCategories = ids;
                }
                else
                {
                    DataVM.FilterProperties.PayrollCategories = new int[0];
                }
            }
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            // Only the control is reset; any stored PayrollCategories remain unless
            // base.OnFiltersReset clears them.
            this.selCategoryControl.ResetControl();
        }
    }
}
