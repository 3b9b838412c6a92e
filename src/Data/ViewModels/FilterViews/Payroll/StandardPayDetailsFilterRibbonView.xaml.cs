/*
 * Ties an employee selector to the employee filter of the standard pay details view model. The
 * constructor preselects the stored ids and subscribes two handlers: browsing reloads that filter
 * as the preselection, and a change writes the chosen ids back. Choosing all employees stores null
 * and resets the selector, and each handler checks for a missing view model first.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for StandardPayDetailsFilterRibbonView.xaml
    /// </summary>
    public partial class StandardPayDetailsFilterRibbonView
    {
        /// <summary>
        /// Chains to the main constructor with null, so the handlers are wired but no filter is
        /// loaded or written.
        /// </summary>
        public StandardPayDetailsFilterRibbonView() : this(null)
        {
        }

        private StandardPayDetailsDataViewModel DataVM { get; set; }

        public StandardPayDetailsFilterRibbonView(StandardPayDetailsDataViewModel dataDVM) : base(dataDVM)
        {
            InitializeComponent();
            DataVM = dataDVM;
            if (DataVM != null)
            {
                selEmployees.PreSelectedIds = DataVM.FilterProperties.Employees;
            }
            selEmployees.EntitySelectionChanged += selEmployees_EntitySelectionChanged;
            selEmployees.EntitySelectionBrowseButtonClicked += selEmployees_EntitySelectionBrowseButtonClicked;
        }

        void selEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataVM != null)
            {
                selEmployees.PreSelectedIds = DataVM.FilterProperties.Employees;
            }
        }

        private void selEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataVM != null)
            {
                var selectedIds = args.EntitySelection.SelectedEntityIds;
                // The All check comes before the id check, so an All selection clears the filter
                // even when it carries ids.
                if (args.EntitySelection.SelectionType == EntitySelectionType.All)
                {
                    DataVM.FilterProperties.Employees = null;
                    selEmployees.ResetControl();
                    return;
                }
                // A null or empty selection that is not All leaves the previous filter in place.
                if (selectedIds != null && selectedIds.Count() > 0)
                {
                    DataVM.FilterProperties.Employees = selectedIds; 
                }
            }
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selEmployees.ResetControl();
        }
    }
}
