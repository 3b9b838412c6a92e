/*
 * Keeps an account picker and the electronic payments model's AccountFilters in step. When a model
 * is given, the picker is seeded from AccountFilters and selection changes store the new IDs
 * there. A browse click reseeds the picker so the dialog opens on the stored filter. When there is
 * no model, no handlers are attached.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    public partial class ElectronicPaymentsFilterRiboonView : ReportPrimaryFiltersView
    {
		private ElectronicPaymentsDataViewModel _electricPaymentDataViewModel { get; set; }

		#region Constructor
		public ElectronicPaymentsFilterRiboonView()
			: this(null)
		{
		}

		public ElectronicPaymentsFilterRiboonView(ElectronicPaymentsDataViewModel ElectricPaymentDataViewModel)
			: base(ElectricPaymentDataViewModel)
	    {
			// The picker is created by InitializeComponent, so this must run before
			// InitialiseFilterItems touches acctsSelControl.
			InitializeComponent();
			_electricPaymentDataViewModel = ElectricPaymentDataViewModel;
			if (_electricPaymentDataViewModel != null)
				InitialiseFilterItems();
		}
		#endregion

		#region Electronic Payments Filter View Initialisation
		private void InitialiseFilterItems()
		{
			acctsSelControl.PreSelectedIds = _electricPaymentDataViewModel.FilterProperties.AccountFilters;
			acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
			acctsSelControl.EntitySelectionChanged += acctsSelControl_EntitySelectionChanged;
		}

		public override void OnFiltersReset()
		{
			// Only the picker is cleared here; in this class, AccountFilters is written only by
			// the selection handler.
			acctsSelControl.ResetControl();
		}
		#endregion

		#region Event Handlers
		private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
            _electricPaymentDataViewModel.FilterProperties.AccountFilters = args.EntitySelection.SelectedEntityIds;
		}

		private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			acctsSelControl.PreSelectedIds = _electricPaymentDataViewModel.FilterProperties.AccountFilters;
		}
		#endregion
	}
}
