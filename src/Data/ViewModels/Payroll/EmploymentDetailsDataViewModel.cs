using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Report;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    /// <summary>
    /// View model for EmploymentDetailsDataViewModel.
    /// It is the data view model for the employee related reports.
    /// It derived from <see cref="T:VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base.ReportDataViewModel{RFEmploymentDetailsDataModel}" /> and implements <see cref="T:VALNEVIK.Huxley.RF.API.Reports.ViewModels.INonTableReportDataViewModel" />.
    /// </summary>
    public class EmploymentDetailsDataViewModel : ReportDataViewModel<RFEmploymentDetailsDataModel>, INonTableReportDataViewModel
    {
        #region Members

        private EmploymentDetailsFilterProperties _filterProperties;
        private EmploymentDetailsFilterRibbonView _primaryFilterView;
        private EmploymentDetailsAdditionalFilters _additionalFiltersView;

        #endregion

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="EmploymentDetailsDataViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="reportParameters">The report data parameters.</param>
        public EmploymentDetailsDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {

        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns employment details data models.
        /// </summary>
        /// <param name="dataParameters">The data parameters.</param>
        protected override ObservableCollection<RFEmploymentDetailsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The key name "EmployeeeIdList" is spelled with three e's and must match
            // GetDataParameters exactly, or the selection is lost between saving and loading.
            FilterProperties.EmployeeIds = GetReportParameter<IEnumerable<int>>("EmployeeeIdList");
            // The factory call takes no filter. Narrowing by EmployeeIds happens later through
            // FilterProperties.
            var result = RFDataViewModelFactory.GetEmploymentDetailsDataModel();
            if (result != null)
            {
                return new ObservableCollection<RFEmploymentDetailsDataModel>(result);
            }

            // Null is returned when the factory returns nothing.
            return null;
        }

        /// <summary>
        /// Gets the data parameters.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            // The selected employee ids are saved so a reload or rerun restores the same
            // selection.
            SetReportParameter("EmployeeeIdList", FilterProperties.EmployeeIds);
            return DataParameters;
        }

        /// <summary>
        /// Gets the base filter properties.
        /// </summary>
        /// <value>The base filter properties.</value>
        public override ReportFilterProperties<RFEmploymentDetailsDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        /// <summary>
        /// Gets the primary filter ribbon view.
        /// </summary>
        /// <value>The primary filter view.</value>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if(_primaryFilterView == null)
                {
                    _primaryFilterView = new EmploymentDetailsFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Gets the additional filters view.
        /// </summary>
        /// <value>The additional filters view.</value>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFiltersView == null)
                {
                    _additionalFiltersView = new EmploymentDetailsAdditionalFilters(this);
                }
                return _additionalFiltersView;
            }
        }
        #endregion

        /// <summary>
        /// Created lazily and kept for the lifetime of the view model. The filter views and the
        /// result mappings all hold references to this same instance.
        /// </summary>
        public EmploymentDetailsFilterProperties FilterProperties
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new EmploymentDetailsFilterProperties();
                }
                return _filterProperties;
            }
        }
    }
}
