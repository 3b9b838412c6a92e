/*
 * Backs the job list report by taking the job list from RFDataViewModelFactory with no arguments,
 * while the filter settings sit in JobsFilterProperties. Before each load, incoming data
 * parameters can preset the customer filter and the zero-balance option on those properties. The
 * ribbon view, pre-filter view and filter properties are created on first access and cached, and
 * the pre-filter view can also be supplied through SetReportPreFiltersView. No date range is used,
 * so DateRangeFilterView is not overridden here.
 */
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data.Models.AccountSettlement;
using VALNEVIK.Huxley.RF.API.Data.Models.Registers;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Card;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Enums;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.Utilities;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Data.Models.Job;
using VALNEVIK.Huxley.RF.API.Data.Models.Job.Views;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    public class JobListDataViewModel : ReportDataViewModel<RFJobDataModel>
    {
        private IRibbonControl _primaryFiltersView;
        private VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView _preFiltersBase;
        private JobsFilterProperties _jobFilterProperties;
        public JobListDataViewModel()
        {
        }
        public JobListDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
            : base(context, accountParams)
        {
        }
        /// <summary>
        /// A null collection leaves the filter properties untouched. Otherwise each key present
        /// overwrites one setting, and settings for absent keys keep their earlier values.
        /// </summary>
        protected override ObservableCollection<RFJobDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters != null)
            {
                if (dataParameters.ContainsKey("Cards"))
                {
                    // The as cast gives null if the Cards value is not an IEnumerable<int>, which
                    // sets CustomerFilters to null.
                    FilterPropertyProvider.CustomerFilters = dataParameters["Cards"] as IEnumerable<int>;
                }
                if (dataParameters.ContainsKey("Zero"))
                {
                    // The key is checked in dataParameters, but the value is read through
                    // GetReportParameter.
                    FilterPropertyProvider.IncludeZeroBalance = GetReportParameter<bool>("Zero");
                }
            }

            // The Cards and Zero settings above are held on FilterPropertyProvider and are not
            // passed to this call.
            return new ObservableCollection<RFJobDataModel>(RFDataViewModelFactory.GetJobListViewModels());
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFiltersView is null)
                {
                    _primaryFiltersView = new JobFilterRibbonView(this);
                }
                return _primaryFiltersView;
            }
        }
        public void SetReportPreFiltersView(VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView prefFilterView)
        {
            _preFiltersBase = prefFilterView;
        }
        /// <summary>
        /// Falls back to a combo with no date range and a job selector, built once, unless
        /// SetReportPreFiltersView supplied a view first. Passing null there makes the next read
        /// build a new default.
        /// </summary>
        public override VALNEVIK.Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                return _preFiltersBase ?? (_preFiltersBase = new ReportNoDateRangeWithAllJobCombo(this));
            }
        }

        public override ReportFilterProperties<RFJobDataModel> BaseFilterProperties
        {
            get { return this.FilterPropertyProvider; }
        }

        /// <summary>
        /// Created on first read with JobsFilters from SELECTEDJOBS (null when absent).
        /// GetDataModels may later overwrite its customer and zero-balance settings on this same
        /// instance.
        /// </summary>
        public JobsFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_jobFilterProperties is null)
                {
                    _jobFilterProperties = new JobsFilterProperties
                    {
                        JobsFilters = GetReportParameter<IEnumerable<int>>("SELECTEDJOBS", null),
                    };
                }
                return _jobFilterProperties;
            }
        }
    }
}
