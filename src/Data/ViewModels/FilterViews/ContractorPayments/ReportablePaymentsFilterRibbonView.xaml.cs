/*
 * Ribbon filter that keeps a supplier selection in step with the reportable-payments filter
 * properties of the attached view model. Picks in the selection control are written to Suppliers.
 * Each browse click copies Suppliers back as the control's pre-selection, so the dialog reopens on
 * the stored picks. When no view model is attached, or its filter properties are of another type,
 * the handlers return early and HasFilters is false.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.ContractorPayments;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.ContractorPayments;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.ContractorPayments
{
    public partial class ReportablePaymentsFilterRibbonView : ReportPrimaryFiltersView,
        IReportablePaymentsFilterRibbonView, IRibbonControl
    {
        /// <summary>
        /// Null when no view model is attached; null when the filter properties are not the
        /// reportable-payments type.
        /// </summary>
        public IReportablePaymentsFilterProperties FilterProperties
        {
            get
            {
                if (DataViewModel == null)
                    return null;
                return DataViewModel.ReportFilterProperties as IReportablePaymentsFilterProperties;
            }
        }

        public ReportablePaymentsFilterRibbonView()
            : this(null)
        {
        }

        public ReportablePaymentsFilterRibbonView(IReportDataViewModel purchaseViewModel)
            : base(purchaseViewModel)
        {
            InitializeComponent();
            // With the parameterless constructor the view model is null, so this only wires the
            // events and sets no pre-selection.
            InitialiseFilterItems();
        }

        private void InitialiseFilterItems()
        {
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            if (FilterProperties != null)
            {
                cardsSelControl.PreSelectedIds = FilterProperties.Suppliers;
            }
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel == null || FilterProperties == null)
                return;
            // SelectedEntityIds is stored as given, with no mapping by selection type.
            FilterProperties.Suppliers = args.EntitySelection.SelectedEntityIds;
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel == null || FilterProperties == null)
                return;
            cardsSelControl.PreSelectedIds = FilterProperties.Suppliers;
        }

        public override void OnFiltersReset()
        {
            // Clears only the control; Suppliers is not touched here.
            cardsSelControl.ResetControl();
        }

        /// <summary>
        /// True only for a non-null, non-empty supplier list, so an empty list counts as no filter.
        /// </summary>
        public override bool HasFilters => FilterProperties != null && FilterProperties.Suppliers != null && FilterProperties.Suppliers.Any();
    }
}
