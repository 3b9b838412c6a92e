/*
 * Keeps an entitlement balance view model's employee filter, entitlement filter and display-by
 * setting in step with three ribbon controls. The constructor wires the controls only when the
 * base view model is an EntitlementBalanceDataViewModelBase. The display-by combo is filled and
 * set to the model's current value before its handler is attached, so that first selection is not
 * written back. Each selection list preloads saved ids, gets the model's ids again when browsed,
 * and on change stores null for "All", the ids for a non-empty selection, or an empty array
 * otherwise.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for EntitlementBalanceFilterRibbonView.xaml
    /// </summary>
    public partial class EntitlementBalanceFilterRibbonView
    {      
        public EntitlementBalanceFilterRibbonView() : this(null)
        {
        }

        public EntitlementBalanceFilterRibbonView(IReportDataViewModel dataViewModel)
            : base(dataViewModel)
        {
            InitializeComponent();

            // DataViewModel is null both when no model was passed and when the model is of another
            // type; the three initialisers below read it without checks, so they must stay after
            // this guard.
            if (DataViewModel == null) return;

            this.InitilaiseDisplayByCombo();
            this.InitialiseEmployeeSFL();
            this.InitialiseEntitlementSFL();
        }

        /// <summary>
        /// Shadows the base property with an "as" cast, giving null rather than throwing for other
        /// view model types.
        /// </summary>
        public EntitlementBalanceDataViewModelBase DataViewModel
        {
            get { return base.DataViewModel as EntitlementBalanceDataViewModelBase; }
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();

            if (this.DataViewModel == null) return;

            // Null, not an empty array, is what the selection handlers store for "All", so the
            // reset matches that state.
            this.DataViewModel.FilterProperties.EmployeeIds = null;
            this.DataViewModel.FilterProperties.EntiltlementIds = null;
            this.DataViewModel.DataViewProperties.DisplayBy = EntitlementBalanceDataViewDisplayBy.Employee;

            this.sflEmployees.ResetControl();
            this.sflPayrollCategories.ResetControl();
            // Selecting Employee raises SelectionChanged, whose handler writes Employee to the
            // model again, the same value set two lines above.
            this.cmbDisplayBy.SelectedItem = this.cmbDisplayBy.GetItems<EntitlementBalanceDataViewDisplayBy>().FirstOrDefault(item => item == EntitlementBalanceDataViewDisplayBy.Employee);

        }

        private void InitilaiseDisplayByCombo()
        {
            this.cmbDisplayBy.Items.Clear();
            // Enum.GetValues returns members sorted by underlying value, so the combo lists them
            // in that order.
            foreach (var enumItem in Enum.GetValues(typeof(EntitlementBalanceDataViewDisplayBy)))
            {
                cmbDisplayBy.Items.Add((EntitlementBalanceDataViewDisplayBy)enumItem);
            }

            var displayByInitialValue = this.DataViewModel.DataViewProperties.DisplayBy;
            // Finds the combo item equal to the model's current DisplayBy so the combo opens on
            // the saved setting.
            this.cmbDisplayBy.SelectedItem = this.cmbDisplayBy.GetItems<EntitlementBalanceDataViewDisplayBy>().FirstOrDefault(item => item == displayByInitialValue);

            // Subscribed only after the initial SelectedItem is set, so building the combo does
            // not write back to the model.
            this.cmbDisplayBy.SelectionChanged += this.cmbDisplayBy_SelectionChanged;

        }


        private void InitialiseEmployeeSFL()
        {
            var preSelectedValues = this.DataViewModel.FilterProperties.EmployeeIds;
            // Only a non-empty id list is pushed to the control; null or an empty array leaves
            // PreSelectedIds unset.
            if ((preSelectedValues != null) && (preSelectedValues.Count() > 0))
            {
                this.sflEmployees.PreSelectedIds = preSelectedValues;
            }

            this.sflEmployees.EntitySelectionBrowseButtonClicked += this.sflEmployees_EntitySelectionBrowseButtonClicked;
            this.sflEmployees.EntitySelectionChanged += this.sflEmployees_EntitySelectionChanged;
        }


        private void sflEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataViewModel != null)
            {
                // Gets the model's current ids again before the browse dialog opens, null or empty
                // included, so the dialog reflects the last committed filter.
                this.sflEmployees.PreSelectedIds = this.DataViewModel.FilterProperties.EmployeeIds;
            }
        }

        private void sflEmployees_EntitySelectionChanged(object sender, VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.EntitySelectionChangedEventArgs args)
        {
            if (this.DataViewModel == null) return;

            var selectedEmployeeIds = args.EntitySelection.SelectedEntityIds;

            // "All" is stored as null and the control is reset; for example, picking ids 3 and 7
            // stores {3, 7}, and a non-All selection with no ids stores an empty array.
            if (args.EntitySelection.SelectionType == EntitySelectionType.All)
            {
                this.DataViewModel.FilterProperties.EmployeeIds = null;

                this.sflEmployees.ResetControl();
            }
            else if ((selectedEmployeeIds != null)&&(selectedEmployeeIds.Count()>0))
            {
                this.DataViewModel.FilterProperties.EmployeeIds = selectedEmployeeIds;
            }
            else
            {
                // An empty array is kept distinct from null, which the "All" branch uses.
                this.DataViewModel.FilterProperties.EmployeeIds = new int[0];
            }


        }



        private void InitialiseEntitlementSFL()
        {
             var preSelectedValues = this.DataViewModel.FilterProperties.EntiltlementIds;
             if ((preSelectedValues != null) && (preSelectedValues.Count() > 0))
             {
                 this.sflPayrollCategories.PreSelectedIds = preSelectedValues;
             }

             this.sflPayrollCategories.EntitySelectionBrowseButtonClicked += this.sflPayrollCategories_EntitySelectionBrowseButtonClicked;
             this.sflPayrollCategories.EntitySelectionChanged += this.sflPayrollCategories_EntitySelectionChanged;
        }


        private void sflPayrollCategories_EntitySelectionChanged(object sender,
                                                                 VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews
                                                                     .Common.EntitySelectionChangedEventArgs args)
        {
            if (this.DataViewModel == null) return;

            var selectedIds = args.EntitySelection.SelectedEntityIds;

            // Same mapping as the employee handler: "All" gives null and a control reset, ids give
            // ids, anything else an empty array.
            if (args.EntitySelection.SelectionType == EntitySelectionType.All)
            {
                this.DataViewModel.FilterProperties.EntiltlementIds = null;

                this.sflPayrollCategories.ResetControl();
            }
            else if ((selectedIds != null) && (selectedIds.Count() > 0))
            {
                this.DataViewModel.FilterProperties.EntiltlementIds = selectedIds;
            }
            else
            {
                this.DataViewModel.FilterProperties.EntiltlementIds = new int[0];
            }
        }


        private void sflPayrollCategories_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataViewModel != null)
            {
                this.sflPayrollCategories.PreSelectedIds = this.DataViewModel.FilterProperties.EntiltlementIds;
            }
        }


        private void cmbDisplayBy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AddedItems is empty when the selection is cleared, and then the model keeps its
            // previous DisplayBy.
            if ((this.DataViewModel == null) || (e.AddedItems.Count == 0))
            {
                return;
            }
            this.DataViewModel.DataViewProperties.DisplayBy = (EntitlementBalanceDataViewDisplayBy)e.AddedItems[0];

        }
    }
}
