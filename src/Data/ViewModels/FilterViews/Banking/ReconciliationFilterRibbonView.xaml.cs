/*
 * Links an account picker to the reconciliation model's AccountFilters and tracks whether exactly
 * one account is chosen. The flag starts from the preselected IDs, is then set from each
 * selection's type, and is cleared on reset. After both a selection change and a reset,
 * AccountOptionChange fires so subscribers can read the new IsSingleAccountSelected.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    public partial class ReconciliationFilterRibbonView : ReportPrimaryFiltersView
    {      
		private ReconciliationDataViewModel ReconciliationDataViewModel
		{
			// A direct cast, so a base model of another type throws InvalidCastException.
			get { return ((ReconciliationDataViewModel)DataViewModel); }
		}

        public bool IsSingleAccountSelected { get; private set; }

		public event EventHandler AccountOptionChange;

		#region Constructor
		/// <summary>
		/// The model must be non-null, since InitialiseFilterItems reads its FilterPropertyProvider
		/// at once.
		/// </summary>
		public ReconciliationFilterRibbonView(ReconciliationDataViewModel reconciliationDataViewModel)
			: base(reconciliationDataViewModel)
	    {
			InitializeComponent();
			InitialiseFilterItems();
		}
		#endregion

		#region Reconciliation Filter View Initialisation
		private void InitialiseFilterItems()
		{
			acctsSelControl.PreSelectedIds = ReconciliationDataViewModel.FilterPropertyProvider.AccountFilters;
			// Count() enumerates the IDs. For example, {7} gives true, while {7, 9} or null gives
			// false.
			IsSingleAccountSelected = acctsSelControl.PreSelectedIds != null && acctsSelControl.PreSelectedIds.Count() == 1;
			acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
			acctsSelControl.EntitySelectionChanged += acctsSelControl_EntitySelectionChanged;
		}

		public override void OnFiltersReset() 
		{
			IsSingleAccountSelected = false;
            acctsSelControl.ResetControl();
            if (AccountOptionChange != null)
                AccountOptionChange.Invoke(this, EventArgs.Empty);
		}
		#endregion

		#region Event Handlers
		private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			// Updated before AccountOptionChange is raised below, so handlers read the current
			// selection type.
			IsSingleAccountSelected = args.EntitySelection.SelectionType == EntitySelectionType.Single;
		    ReconciliationDataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
            if (AccountOptionChange != null)
                AccountOptionChange.Invoke(this, EventArgs.Empty);
		}

		private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			acctsSelControl.PreSelectedIds = ReconciliationDataViewModel.FilterPropertyProvider.AccountFilters;
		}
		#endregion
	}
}
