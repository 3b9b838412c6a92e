/*
 * Loads the full set of standard pay details and narrows it by an employee id list, by employee
 * custom list values and by identifier. Filter state lives in StandardPayDetailsFilterProperties.
 * Its CustomListFilterGroup is filled from the additional filters window through the mapping that
 * StandardPayDetailsAdditionalFilters defines. BuildFilters turns the non-empty values into one
 * and-ed predicate. The ribbon view, additional filters view and filter properties are each
 * created on first access and reused.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    /// <summary>
    /// Standard Pay Details Data View Model
    /// </summary>
    public class StandardPayDetailsDataViewModel : ReportDataViewModel<RFStandardPayDetailsDataModel>
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public StandardPayDetailsDataViewModel(IRFServiceContext context, RFDataParameterCollection codeParams)
            : base(context, codeParams)
        {
        }
        #endregion

        #region Base Overrides
        /// <summary>
        /// Gets the data item models.
        /// </summary>
        protected override ObservableCollection<RFStandardPayDetailsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The parameters are ignored; every load fetches all standard pay details.
            return new ObservableCollection<RFStandardPayDetailsDataModel>(DataModelsService.RFDataViewModelFactory.GetStandardPayDetailsViewModels());
        }
        #endregion

        #region Primary Filters

        private Microsoft.Windows.Controls.Ribbon.IRibbonControl _primaryFilterView = null;

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    // Created once and reused for the ribbon.
                    _primaryFilterView = new StandardPayDetailsFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base.ReportFilterProperties<RFStandardPayDetailsDataModel> BaseFilterProperties
        {
            // Gives the base class the typed filter object whose BuildFilters it applies.
            get { return FilterProperties; }
        }

        StandardPayDetailsFilterProperties _filterProperties;

        public StandardPayDetailsFilterProperties FilterProperties
        {
            get
            {
                if (_filterProperties == null)
                    _filterProperties = new StandardPayDetailsFilterProperties();
                return _filterProperties;
            }
        }

        #endregion

        #region Additional Filters

        /// <summary>
        /// Holds the window view model created on first access to AdditionalFiltersView.
        /// </summary>
        private StandardPayDetailsAdditionalFilters _additionalFilters;

        /// <summary>
        /// Additional filters view to be returned
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFilters == null)
                {
                    // Passes this view model so the window can reach FilterProperties and write
                    // committed values into its custom list group.
                    _additionalFilters = new StandardPayDetailsAdditionalFilters(this);
                }

                return _additionalFilters;
            }
        }

        #endregion
    }


    [Serializable]
    public class StandardPayDetailsFilterProperties : ReportFilterProperties<RFStandardPayDetailsDataModel>
    {
        #region Private Member Variables

        /// <summary>
        /// Backing field for CustomListFilterGroup, created on first read.
        /// </summary>
        private EmployeeActivityFilterGroup _employeeActivityFilterGroup;

        #endregion

        #region Constructors

        public StandardPayDetailsFilterProperties()
        {
            // Null means no employee filter, as in ResetFilters.
            Employees = null;
        }
        #endregion

        #region Properties

        [ReportFilterProperty(ReportFilterType.IdList, "Employees")]
        public IEnumerable<int> Employees { get; set; }

        /// <summary>
        /// The getter creates the group when it is missing, so it never returns null. The
        /// additional filters window and BuildFilters therefore share one instance.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdditionalFilters)]
        public EmployeeActivityFilterGroup CustomListFilterGroup
        {
            get { return _employeeActivityFilterGroup ?? (_employeeActivityFilterGroup = new EmployeeActivityFilterGroup()); }
        }

        #endregion

        #region Methods

        public override void ResetFilters()
        {
            Employees = null;
            // The group is reset in place rather than replaced, so anything already holding it
            // keeps the same object.
            CustomListFilterGroup.Reset();
        }

        protected override System.Linq.Expressions.Expression<Func<RFStandardPayDetailsDataModel, bool>> BuildFilters()
        {
            // An always-true seed; each non-empty setting below adds one more required condition.
            System.Linq.Expressions.Expression<Func<RFStandardPayDetailsDataModel, bool>> filter = PredicateBuilder.True<RFStandardPayDetailsDataModel>();

            if (this.Employees != null)
            {
                // An empty list, unlike null, matches no row; the list is read when the predicate
                // runs.
                filter = filter.And(t => this.Employees.Contains(t.EmployeeDetails.Id));
            }

            // Always true, since the getter creates the group.
            if (this.CustomListFilterGroup != null)
            {
                // Null or empty values are skipped, so each custom list narrows the rows only once
                // it has text. Matches use exact, case-sensitive string equality.
                if (!string.IsNullOrEmpty(this.CustomListFilterGroup.CustomListDesc1))
                {
                    filter = filter.And(t => t.EmployeeDetails.CustomList1 == this.CustomListFilterGroup.CustomListDesc1);

                }

                if (!string.IsNullOrEmpty(this.CustomListFilterGroup.CustomListDesc2))
                {
                    filter = filter.And(t => t.EmployeeDetails.CustomList2 == this.CustomListFilterGroup.CustomListDesc2);
                }

                if (!string.IsNullOrEmpty(this.CustomListFilterGroup.CustomListDesc3))
                {
                    filter = filter.And(t => t.EmployeeDetails.CustomList3 == this.CustomListFilterGroup.CustomListDesc3);
                }

                if (!string.IsNullOrEmpty(this.CustomListFilterGroup.Identifier))
                {
                    // Each character of the filter text must occur somewhere in the employee's
                    // identifier, ignoring order and repeats. For example, filter "A12" matches
                    // "A12", "21-A" and "B1A2" but not "A1". Rows with no identifier never match
                    // while this filter is set.
                    filter =
                        filter.And(t => !string.IsNullOrEmpty(t.EmployeeDetails.Identifier)
                                                            && this.CustomListFilterGroup.Identifier.All(
                                                                c => t.EmployeeDetails.Identifier.Contains(c)));
                }
            }

            return filter;
        }
        #endregion
    }


    /// <summary>
    /// View model for the additional filters window, tying its fields to the report's custom list
    /// group.
    /// </summary>
    public class StandardPayDetailsAdditionalFilters : AdditionalFiltersWindowViewModelBase<StandardPayDetailsDataViewModel, EmployeeActivityAdditionalFilterView>
    {
        public StandardPayDetailsAdditionalFilters(StandardPayDetailsDataViewModel dvm)
            : base(dvm)
        {

        }

        /// <summary>
        /// Re-exposes the base property with the report's own type, so its FilterProperties can be
        /// reached.
        /// </summary>
        protected StandardPayDetailsDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList list = new ResultCommittingList();
            // Each field in the window is mapped by key onto a property of the same group object
            // that BuildFilters reads, so values committed there land where the filter looks for
            // them.
            var o = DataViewModel.FilterProperties.CustomListFilterGroup;
            list.Set(o, obj => obj.CustomListDesc1, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList1);
            list.Set(o, obj => obj.CustomListDesc2, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList2);
            list.Set(o, obj => obj.CustomListDesc3, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList3);
            list.Set(o, obj => obj.Identifier, EmployeeActivityAdditionalFilterView.MappingKeys.Identifier);
            return list;
        }
    }
}
