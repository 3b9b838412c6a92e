/*
 * Supplier purchase ribbon filter view that exposes the model's filter and data-view properties in
 * their typed forms and holds a selected purchase status with change notification. When a model
 * exists, the status is loaded from the "STATUS" report parameter. Reset sets it back to All.
 * After loading and after reset, change notices are raised for both typed properties so bindings
 * read them again. HasFilters combines the status, the print checkbox and the filter properties'
 * own answer.
 */
using System;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.API.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;

using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
	/// <summary>
	/// Interaction logic for SupplierPurchaseFilterRibbonView.xaml
	/// </summary>
	public partial class SupplierPurchaseFilterRibbonView : ReportPrimaryFiltersView, IPurchasePrimaryFiltersRibbonView, IRibbonControl
    {
        /// <summary>
        /// Null when the model's filter properties are not ISupplierPurchaseFilterProperties.
        /// </summary>
        public ISupplierPurchaseFilterProperties FilterProperties
        {
            get { return DataViewModel.ReportFilterProperties as ISupplierPurchaseFilterProperties; }
        }

        public SupplierPurchaseDetailDataViewProperties DataViewProperties
        {
            get { return DataViewModel.ReportDataViewProperties as SupplierPurchaseDetailDataViewProperties; }
        }

		public SupplierPurchaseFilterRibbonView()
            : this(null)
		{
        }
		
		PurchaseReportStatus _selectedStatus = PurchaseReportStatus.All;
		public PurchaseReportStatus SelectedStatus {
			get { return _selectedStatus; }
			set {
				
				// Raises a notice only on a real change, so assigning the same value is silent.
				if (_selectedStatus != value)
				{
					_selectedStatus = value;
					OnPropertyChanged("SelectedStatus");
				}
				
			}
			
		}
		
		public event EventHandler PurchaseStatusChanged;
		
		public SupplierPurchaseFilterRibbonView(IReportDataViewModel purchaseViewModel)
            : base(purchaseViewModel)
        {

			InitializeComponent();
            InitialiseFilterItems();
		}

        public bool IsDisplayMulticurrencySettings
        {
            get
            {
                // Reads the factory's static multicurrency flag each time it is accessed.
                return RFDataViewModelFactory.IsMulticurrencyEnabled;
            }
        }

        void InitialiseFilterItems()
        {
			
			if (DataViewModel != null)
			{
				SelectedStatus	= DataViewModel.GetReportParameter<PurchaseReportStatus>("STATUS");
			}
			// Raised even without a model, so bindings still read the typed properties, which come
			// back null when the model's properties are not of those types.
			NotifyModelPorpertyChanged();
			
        }

        public override void OnFiltersReset()
        {
            SelectedStatus = PurchaseReportStatus.All;
            NotifyModelPorpertyChanged();
        }

        private void NotifyModelPorpertyChanged()
        {
            OnPropertyChanged("FilterProperties");
            OnPropertyChanged("DataViewProperties");
        }

        public override bool HasFilters
        {
            get
            {
                // Example: with status All and print unchecked (a null check state counts as
                // unchecked), the answer comes from FilterProperties.HasFilters, or false when
                // that is null. Any other status gives true, as does print checked when
                // DataViewProperties is not null.
                if ((SelectedStatus == PurchaseReportStatus.All) && ((DataViewProperties == null) || (!chkPrint.IsChecked.GetValueOrDefault())))
                    return FilterProperties != null && FilterProperties.HasFilters;

                return true;
            }
        }
    }
}
