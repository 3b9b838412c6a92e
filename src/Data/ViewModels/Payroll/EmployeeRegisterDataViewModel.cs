/*
 * Supplies the employee register report. An abstract data view model lazily creates one set of
 * filter properties, plus the ribbon and additional-filter views built over itself. A summary
 * subclass turns the period filter into FROMDATE and TODATE parameters and loads summary rows for
 * that range. The additional-filters window pairs each text field of the card filter group with a
 * key of its view. The filter properties turn the chosen employee ids and card fields into one
 * predicate over the loaded rows, and since they are one shared instance, every edit lands on the
 * object the predicate reads.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    /// <summary>
    /// Leaves data loading to subclasses. Each filter-related member below builds its object on
    /// first read and then returns that same instance for the life of the view model.
    /// </summary>
    public abstract class EmployeeRegisterDataViewModel : PayrollReportDataViewModelBase<RFEmployeeRegisterDataModelBase>
    {
        #region Private fields

        private EmployeeRegisterFilterProperties _filterProperties;
        private EmployeeRegisterFilterRibbonView _primaryFilterView;
        private EmployeeRegisterAdditionalFilters _additionalFilterView;

        #endregion

        #region Constructor

        protected EmployeeRegisterDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams) { }

        #endregion

        #region Overrides of ReportDataViewModel<RFEmployeeRegisterDataModelBase>

        /// <summary>
        /// Exposes the typed filter properties through the generic base, so base code works on the
        /// same object the ribbon and additional-filter views are given.
        /// </summary>
        public override ReportFilterProperties<RFEmployeeRegisterDataModelBase> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public EmployeeRegisterFilterProperties FilterProperties
        {
            get
            {
                if (this._filterProperties == null)
                    this._filterProperties = new EmployeeRegisterFilterProperties();

                return _filterProperties;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // The ribbon view is handed this view model and built only once, so it stays bound
                // to this instance.
                if (this._primaryFilterView == null)
                    this._primaryFilterView = new EmployeeRegisterFilterRibbonView(this);

                return _primaryFilterView;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // Built on first read with this view model, so its committing list reaches this
                // view model's FilterProperties.
                if (this._additionalFilterView == null)
                    this._additionalFilterView = new EmployeeRegisterAdditionalFilters(this);

                return this._additionalFilterView;
            }
        }
        #endregion
    }

    public class EmployeeRegisterSummaryDataViewModel : EmployeeRegisterDataViewModel
    {
        public EmployeeRegisterSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams) { }

        #region Overrides of ReportDataViewModel<RFEmployeeRegisterDataModelBase>
        
        /// <summary>
        /// The defaults passed are the first day of the client's current month and the end of the
        /// client's current day, so on the 14th the default range runs from the 1st to the close of
        /// the 14th.
        /// </summary>
        protected override System.Collections.ObjectModel.ObservableCollection<RFEmployeeRegisterDataModelBase> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            var from = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var to = GetReportParameter("TODATE", DateUtility.GetEndOfDay(DateUtility.TodayForClient()));

            return
                new System.Collections.ObjectModel.ObservableCollection<RFEmployeeRegisterDataModelBase>(
                    VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetEmployeeRegisterSummaryModels(from, to));
        }

        /// <summary>
        /// Copies the period filter into PERIOD, FROMDATE and TODATE. FROMDATE and TODATE are the
        /// keys GetDataModels reads, which is how a range chosen in the ribbon reaches the query.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("PERIOD", PeriodFilter.Period);
            SetReportParameter("FROMDATE", PeriodFilter.From);
            SetReportParameter("TODATE", PeriodFilter.To);

            return DataParameters;
        }

        /// <summary>
        /// Default order is ascending by the employee's card name, a nested path through Employee.
        /// </summary>
        public override System.ComponentModel.SortDescriptionCollection GetDefaultSorting()
        {
            return new System.ComponentModel.SortDescriptionCollection()
                {
                    new System.ComponentModel.SortDescription("Employee.CardName", System.ComponentModel.ListSortDirection.Ascending),
                };
        }

        /// <summary>
        /// The date ribbon and GetDataParameters both use PeriodFilter, so the range shown is the
        /// range written into the parameters.
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            get { return this.PeriodFilter; }
        }

        #endregion
    }

    public class EmployeeRegisterAdditionalFilters : AdditionalFiltersWindowViewModelBase<EmployeeRegisterDataViewModel, PayrollCardBasedAdditionalFilterView>
    {
        #region Constructor
        public EmployeeRegisterAdditionalFilters(EmployeeRegisterDataViewModel dvm) : base(dvm) { }
        #endregion

        #region Overrides of AdditionalFiltersWindowViewModelBase<EmployeeRegisterDataViewModel,PayrollCardBasedAdditionalFilterView>

        /// <summary>
        /// Each entry names the card filter group, the property it fills and the view's mapping
        /// key. The group is the same instance BuildFilters reads, so values set through these
        /// entries reach the predicate.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var cg = this.DataViewModel.FilterProperties.CardFilterGroup;
            return new ResultCommittingList()
            {
                { cg, obj => obj.CustomListDesc1, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList1 },
                { cg, obj => obj.CustomListDesc2, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList2 },
                { cg, obj => obj.CustomListDesc3, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList3 },
                { cg, obj => obj.Identifiers, PayrollCardBasedAdditionalFilterView.MappingKeys.Identifiers }
            };
        }
        #endregion
    }

    #region FILTERS
    #region Public Properties Filter

    [Serializable()]
    public class EmployeeRegisterFilterProperties : ReportFilterProperties<RFEmployeeRegisterDataModelBase>
    {
        #region Public Properties

        /// <summary>
        /// Null means no employee filter. A non-null but empty sequence keeps no rows in
        /// BuildFilters and still counts in HasFilters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Entity)]
        public System.Collections.Generic.IEnumerable<int> EmployeeIds { get; set; }

        private EmployeeRegisterCardFilterGroup _cardFilterGroup;
        [ReportFilterProperty(ReportFilterType.ReportFilterGroup)]
        public EmployeeRegisterCardFilterGroup CardFilterGroup
        {
            get
            {
                if (this._cardFilterGroup == null)
                    this._cardFilterGroup = new EmployeeRegisterCardFilterGroup();

                return this._cardFilterGroup;
            }
        }
        #endregion

        #region Overrides of ReportFilterProperties<RFEmployeeRegisterDataModelBase>

        public override void ResetFilters()
        {
            EmployeeIds = null;
            // Group reset blanks the four card fields to empty strings, which HasFilters and
            // BuildFilters treat the same as null.
            CardFilterGroup.Reset();
        }

        public override bool HasFilters
        {
            // True when an employee id list is set, even an empty one, or when any card field
            // holds text.
            get { return EmployeeIds != null || CardFilterGroup.HasFilters; }
        }

        protected override Expression<Func<RFEmployeeRegisterDataModelBase, bool>> BuildFilters()
        {
            // Starts from an always-true predicate and ANDs one condition per active filter, so
            // with no filters every row passes.
            var filters = PredicateBuilder.True<RFEmployeeRegisterDataModelBase>();
            if (null != EmployeeIds)
                filters = filters.And(t => EmployeeIds.Contains(t.Employee.Id));

            // Null or empty card fields add no condition. A filled field must equal the employee's
            // matching custom list value exactly.
            if (null != CardFilterGroup)
            {
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                    filters = filters.And(t => t.Employee.CustomListValue1 == CardFilterGroup.CustomListDesc1);
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                    filters = filters.And(t => t.Employee.CustomListValue2 == CardFilterGroup.CustomListDesc2);
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                    filters = filters.And(t => t.Employee.CustomListValue3 == CardFilterGroup.CustomListDesc3);
                // Each character of the filter must occur somewhere in the employee identifier, in
                // any order and not necessarily adjacent. Filter "AB" matches "BXA" but not "AX",
                // and employees with a null or empty identifier never match.
                if (!string.IsNullOrEmpty(CardFilterGroup.Identifiers))
                    filters =
                        filters.And(
                            t =>
                            !string.IsNullOrEmpty(t.Employee.Identifier) &&
                            CardFilterGroup.Identifiers.All(c => t.Employee.Identifier.Contains(c)));
            }
            return filters;
        }
        #endregion
    }

    [Serializable()]
    public class EmployeeRegisterCardFilterGroup : ReportEnityFilterGroup<RFEmployeeRegisterDataModelBase>
    {
        #region Public Properties

        [ReportFilterProperty(ReportFilterType.ReportFilterGroup)]
        public string CustomListDesc1 { get; set; }

        [ReportFilterProperty(ReportFilterType.ReportFilterGroup)]
        public string CustomListDesc2 { get; set; }

        [ReportFilterProperty(ReportFilterType.ReportFilterGroup)]
        public string CustomListDesc3 { get; set; }

        [ReportFilterProperty(ReportFilterType.ReportFilterGroup)]
        public string Identifiers { get; set; }

        #endregion

        #region Overrides of ReportEnityFilterGroup<RFEmployeeRegisterDataModelBase>

        public override System.Collections.Generic.IEnumerable<RFEmployeeRegisterDataModelBase> SearchEntities()
        {
            return null;
        }

        public override System.Collections.Generic.IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// True when any of the four fields holds text; null and empty count alike.
        /// </summary>
        public bool HasFilters
        {
            get
            {
                return !string.IsNullOrEmpty(CustomListDesc1) || !string.IsNullOrEmpty(CustomListDesc2) ||
                       !string.IsNullOrEmpty(CustomListDesc3) || !string.IsNullOrEmpty(Identifiers);
            }
        }

        public override void Reset()
        {
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
            Identifiers = string.Empty;
        }
        #endregion
    }
    #endregion
    #endregion
}
