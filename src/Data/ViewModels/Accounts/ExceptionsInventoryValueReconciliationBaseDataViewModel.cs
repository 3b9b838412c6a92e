/*
 * Abstract base for inventory-value reconciliation exception reports over any data model deriving
 * from RFExceptionsInventoryValueReconciliationDataModel. On first access it creates one filter
 * ribbon bound to this view model and one filter-properties object, then reuses both. The ribbon's
 * period-13 choice is exposed directly. The filter-properties object is reached through the
 * interface-typed FilterPropertyProvider and, cast back to its concrete generic type, through
 * BaseFilterProperties, so both properties return the same instance.
 */
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public abstract class ExceptionsInventoryValueReconciliationBaseDataViewModel<DM> : ReportDataViewModel<DM>, IExceptionsInventoryValueReconciliationDataViewModel
        where DM : RFExceptionsInventoryValueReconciliationDataModel
    {
        public ExceptionsInventoryValueReconciliationBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection taxInformationParams)
            : base(context, taxInformationParams)
        {
            var isUnitTest = PresumeReportIsSampling;
        }

        #region Filter

        public Period13Options SelectedPeriod13Option
        {
            // The cast expects PrimaryFiltersRibbonView to be the
            // ExceptionsInventoryValueReconciliationFilterRibbonView created below; a derived
            // class that overrides it with another control type would make this getter throw.
            get { return (PrimaryFiltersRibbonView as ExceptionsInventoryValueReconciliationFilterRibbonView).SelectedPeriod13Option; }
        }

        private Microsoft.Windows.Controls.Ribbon.IRibbonControl _primaryFilterView;
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new ExceptionsInventoryValueReconciliationFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        } 
        #endregion

        #region Filter Properties
        private InventoryValueReconciliationFilterProperties<DM> _filterProperties;
        public override ReportFilterProperties<DM> BaseFilterProperties
        {
            // The as-cast succeeds because FilterPropertyProvider only ever returns the
            // InventoryValueReconciliationFilterProperties<DM> it creates, so this never yields
            // null.
            get { return this.FilterPropertyProvider as InventoryValueReconciliationFilterProperties<DM>; }
        }
        public IExceptionsInventoryValueReconciliationReportFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new InventoryValueReconciliationFilterProperties<DM>();
                }
                return _filterProperties;
            }
        } 
        #endregion
    }
}
