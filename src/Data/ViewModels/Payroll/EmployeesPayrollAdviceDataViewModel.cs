/*
 * Loads payroll advice rows for employees over a date range, then supplies the ribbon filters,
 * default sort and row predicate that shape them. GetDataParameters writes the date range filter's
 * From and To into FROMDATE and TODATE. GetDataModels reads those parameters back, keeps them for
 * the Period caption and asks RFDataViewModelFactory for the rows.
 * EmployeesPayrollAdviceListFilterProperties holds an employee id list and a card group of three
 * custom list descriptions. The additional filters window binds those descriptions to its fields,
 * and BuildFilters turns the list and descriptions into one predicate joined with AND.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;
using Formatter = VALNEVIK.Huxley.RF.API.Data.Formatter;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.API.Reports.Models;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    /// <summary>
    /// Report view model for payroll advice; the date range, the primary ribbon, the filter
    /// properties and the additional filters window are each created on first use and kept.
    /// </summary>
    public class EmployeesPayrollAdviceDataViewModel : ReportDataViewModel<RFEmployeesPayrollAdviceDataModel>
    {
        private ReportDateRangeFilter _dateRangeFilter;
        private IRibbonControl _primaryFilterView;
        private EmployeesPayrollAdviceListFilterProperties _filterProperties;
        private EmployeePayrollAdviceAdditionalFilters _additionalFilterView;

        public EmployeesPayrollAdviceDataViewModel(IRFServiceContext context, RFDataParameterCollection codeParams) : base(context, codeParams)
        {
            // Reading PresumeReportIsSampling runs its getter while the object is being built; the
            // value itself is thrown away.
            var _ = PresumeReportIsSampling;
        }

        /// <summary>
        /// Empty until GetDataModels has stored both dates; given 1 March and 15 March it yields
        /// the two dates in Formatter's short form joined by " To ".
        /// </summary>
        public string Period => FromDate != null && ToDate != null
            ? $"{Formatter.Instance.ShortDate((DateTime)FromDate)} To {Formatter.Instance.ShortDate((DateTime)ToDate)}"
            : string.Empty;

        /// <summary>
        /// Set only by GetDataModels, so these hold the range of the last load rather than what the
        /// ribbon currently shows.
        /// </summary>
        private DateTime? FromDate { get; set; }

        private DateTime? ToDate { get; set; }

        #region Private Methods

        protected override ObservableCollection<RFEmployeesPayrollAdviceDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Both keys must be present or nothing is loaded and null is returned;
            // GetDataParameters is where both keys are written.
            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                // When a stored value is missing, the defaults are the first day of the current
                // month and today, both in client time.
                FromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                ToDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                // If either date is still null, the current client time is used in its place.
                return new ObservableCollection<RFEmployeesPayrollAdviceDataModel>(RFDataViewModelFactory.GetEmployeesPayrollAdviceViewModels(FromDate ?? DateUtility.NowForClient(), ToDate ?? DateUtility.NowForClient()));
            }

            return null;
        }

		public override SortDescriptionCollection GetDefaultSorting()
		{
            // Rows group by last name, employee id then separates people who share a surname, and
            // each employee's lines run by payment date, category order and description.
            var defaultSorting = new SortDescriptionCollection
            {
                new SortDescription(nameof(RFEmployeesPayrollAdviceDataModel.EmployeeLastName), ListSortDirection.Ascending),
                new SortDescription(nameof(RFEmployeesPayrollAdviceDataModel.EmployeeId), ListSortDirection.Ascending),
                new SortDescription(nameof(RFEmployeesPayrollAdviceDataModel.PaymentDate), ListSortDirection.Ascending),
                new SortDescription(nameof(RFEmployeesPayrollAdviceDataModel.PayrollCategoryTypeOrder), ListSortDirection.Ascending),
                new SortDescription(nameof(RFEmployeesPayrollAdviceDataModel.PayrollDescription), ListSortDirection.Ascending)
            };
			return defaultSorting;
		}

		#endregion

		#region IReportDataViewModel Properties

		public override IRibbonControl DateRangeFilterView => DateRangeFilter;

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Built once from the stored parameters, or from the current month to date when
                // they are absent; later parameter changes do not re-initialise it.
                if (_dateRangeFilter == null)
                {
                    var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }

                return _dateRangeFilter;
            }
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Touching DateRangeFilter creates it if needed, so the dates written back are its
            // current selection or the defaults it was initialised with.
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);

            return DataParameters;
        }

        /// <summary>
        /// Each view is created on first access and the same instance is returned afterwards.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView => _primaryFilterView ?? (_primaryFilterView = new EmployeesPayrollAdviceFilterRibbonView(this));

        public override ReportFilterProperties<RFEmployeesPayrollAdviceDataModel> BaseFilterProperties => FilterProperties;
        public EmployeesPayrollAdviceListFilterProperties FilterProperties => _filterProperties ?? (_filterProperties = new EmployeesPayrollAdviceListFilterProperties());

        public override IReportAdditionalFiltersView AdditionalFiltersView => _additionalFilterView ?? (_additionalFilterView = new EmployeePayrollAdviceAdditionalFilters(this));

        #endregion
    }

    public class EmployeePayrollAdviceAdditionalFilters : AdditionalFiltersWindowViewModelBase<EmployeesPayrollAdviceDataViewModel, PayrollCardBasedAdditionalFilterView>
    {
        public EmployeePayrollAdviceAdditionalFilters(EmployeesPayrollAdviceDataViewModel dvm) : base(dvm)
        {
            // The host can be null here; when it exists its identifier field is hidden.
            if(CustomControlHost != null)
            {
                CustomControlHost.ShowIdentifierField = false;
            }
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var list = new ResultCommittingList();
            // FilterProperties creates the card group on first access, so these entries bind to
            // the same instance that BuildFilters reads.
            var card = DataViewModel.FilterProperties.CardFilterGroup;

            // Each custom list description is paired with its mapping key in
            // PayrollCardBasedAdditionalFilterView.
            list.Set(card, obj => obj.CustomListDesc1, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList1);
            list.Set(card, obj => obj.CustomListDesc2, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList2);
            list.Set(card, obj => obj.CustomListDesc3, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList3);

            return list;
        }
    }

    [Serializable]
    public class EmployeesPayrollAdviceListFilterProperties : ReportFilterProperties<RFEmployeesPayrollAdviceDataModel>
    {
        public override bool HasFilters
        {
            get
            {
                return base.HasFilters;
            }
        }

        /// <summary>
        /// The base reset is not called; only the employee list and the three card descriptions are
        /// cleared.
        /// </summary>
        public override void ResetFilters()
        {
            Employees = null;
            CardFilterGroup.Reset();
        }

        protected override Expression<Func<RFEmployeesPayrollAdviceDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate so each active filter can be joined with And;
            // with nothing set, every row passes.
            Expression<Func<RFEmployeesPayrollAdviceDataModel, bool>> whereClause = PredicateBuilder.True<RFEmployeesPayrollAdviceDataModel>();
            
            if (Employees != null)
            {
                // A null list means no employee filter, while an empty list matches no rows. The
                // lambda captures this instance, so Employees is read when the predicate runs, not
                // when it is built.
                whereClause = whereClause.And(t=>Employees.Contains(t.PayrollEventDetails.EmployeeId));
            }

            if (CardFilterGroup != null)
            {
                // Null or empty descriptions are skipped; otherwise the row's value must equal the
                // description exactly, so CustomListDesc2 set to "North" keeps only rows whose
                // CustomList2 is "North".
                if(!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                {
                    whereClause = whereClause.And(t => t.CustomList1 == CardFilterGroup.CustomListDesc1);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                {
                    whereClause = whereClause.And(t => t.CustomList2 == CardFilterGroup.CustomListDesc2);
                }
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                {
                    whereClause = whereClause.And(t => t.CustomList3 == CardFilterGroup.CustomListDesc3);
                }
            }

            return whereClause;
        }

        [ReportFilterProperty(ReportFilterType.IdList, "Employees")]
        public IEnumerable<int> Employees { get; set; }

        private EmployeePayrollAdviceCardFilterGroup _cardFilterGroup;

        [ReportFilterProperty(ReportFilterType.Custom)]
        public EmployeePayrollAdviceCardFilterGroup CardFilterGroup
        {
            // Created on first read, so callers get an instance even before any filter is set.
            get { return _cardFilterGroup ?? (_cardFilterGroup = new EmployeePayrollAdviceCardFilterGroup()); }
        }
    }

    [Serializable]
    public class EmployeePayrollAdviceCardFilterGroup: ReportEnityFilterGroup<RFEmployeesPayrollAdviceDataModel>
    {
        public override void Reset()
        {
            // BuildFilters treats an empty string like null, so after a reset the group filters
            // nothing.
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        [ReportFilterProperty(ReportFilterType.Custom)]
        public string CustomListDesc1 { get; set; }

        [ReportFilterProperty(ReportFilterType.Custom)]
        public string CustomListDesc2 { get; set; }

        [ReportFilterProperty(ReportFilterType.Custom)]
        public string CustomListDesc3 { get; set; }

        /// <summary>
        /// No entity search is made here: both searches return null.
        /// </summary>
        public override IEnumerable<RFEmployeesPayrollAdviceDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }
    }
}
