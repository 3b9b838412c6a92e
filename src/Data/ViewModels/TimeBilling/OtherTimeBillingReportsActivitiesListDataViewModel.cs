/*
 * Supplies data for the other time billing activities list report. All activities are fetched,
 * then narrowed by activity type. The type comes from the ribbon combo box once the ribbon view
 * exists, and otherwise from the ACTIVITYTYPE report parameter, which defaults to all. An optional
 * ACTIVITIES list of IDs moves between the report parameters and the filter properties object,
 * which builds the ID predicate. The ribbon view and both property objects are created on first
 * access and then reused.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    public class OtherTimeBillingReportsActivitiesListDataViewModel : ReportDataViewModel<RFActivityLogBaseDataModel>
    {
        #region DataParameters
        public const string PRINT_CARD_TOTALS = "PrintCardTotals";
        #endregion



        public IRibbonControl _primaryFilterView;
        private ActivitiesListFilterProperties _filterProperties;
        private ActivitiesListDataViewProperties _dataViewProperties;

        /// <summary>
        /// An ACTIVITIES value that is not an IEnumerable&lt;int&gt; becomes null through the as
        /// cast, which leaves the ID filter cleared.
        /// </summary>
        public OtherTimeBillingReportsActivitiesListDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            if (dataParameters != null && dataParameters.ContainsKey("ACTIVITIES"))
            {
                var activities = dataParameters["ACTIVITIES"] as IEnumerable<int>;
                FilterPropertyProvider.ActivitiesFilter = activities;
            }
        }

        protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // GetDataParameters is called for its side effect of storing ACTIVITYTYPE and
            // ACTIVITIES as report parameters. Its return value is ignored, and the fallback read
            // below then finds the stored type.
            if (dataParameters == null || !dataParameters.ContainsKey("ACTIVITYTYPE"))
            {
                GetDataParameters();
            }

            var result = RFDataViewModelFactory.GetOtherTimeBillingReportsActivitiesList(ActivityType.All);
            if (_primaryFilterView != null)
            {
                // This is a direct cast, so a ribbon control of any other type throws
                // InvalidCastException. Once the ribbon exists, its combo selection takes
                // precedence over any ACTIVITYTYPE parameter.
                var view = (OtherTimeBillingReportsActivitiesListFilterRibbonView)_primaryFilterView;
                var selectedType = view.cmbActivityType.SelectedValue;

                if (selectedType == ActivityType.All)
                {
                    return new ObservableCollection<RFActivityLogBaseDataModel>(result);
                }
                else
                {
                    return new ObservableCollection<RFActivityLogBaseDataModel>(result.Where(t => t.ActivityType == selectedType));
                }
            }



            var type = GetReportParameter("ACTIVITYTYPE", ActivityType.All);
            if (type == ActivityType.All)
            {
                return new ObservableCollection<RFActivityLogBaseDataModel>(result);
            }
            else
            {
                return new ObservableCollection<RFActivityLogBaseDataModel>(result.Where(t => t.ActivityType == type));
            }
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                {
                    new SortDescription("ActivityIdentifier", ListSortDirection.Ascending)
                };
        }

        /// <summary>
        /// Writes the current filter state into the report parameters. The type is the ribbon's
        /// SelectedType, or All when no ribbon has been created. The activity ID list is written
        /// too and may be null.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            if (_primaryFilterView != null)
            {
                var view = (OtherTimeBillingReportsActivitiesListFilterRibbonView)_primaryFilterView;
                SetReportParameter("ACTIVITYTYPE", view.SelectedType);
            }
            else
            {
                SetReportParameter("ACTIVITYTYPE", ActivityType.All);
            }

            SetReportParameter("ACTIVITIES", FilterPropertyProvider.ActivitiesFilter);

            return base.DataParameters;
        }

        #region Properties
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // The ribbon is built with this view model and stored, so later calls and
                // GetDataModels share one instance.
                return _primaryFilterView ?? (_primaryFilterView = new OtherTimeBillingReportsActivitiesListFilterRibbonView(this));
            }
        }

        public override ReportFilterProperties<RFActivityLogBaseDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public override ReportDataViewProperties<RFActivityLogBaseDataModel> BaseDataViewProperties
        {
            get { return DataViewProvider; }
        }

        public override void ResetFilters()
        {
            // Clears the activity type and ID list before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        #region Provider Properties
        public ActivitiesListFilterProperties FilterPropertyProvider
        {
            get
            {
                return _filterProperties ?? (_filterProperties = new ActivitiesListFilterProperties());
            }
        }

        public ActivitiesListDataViewProperties DataViewProvider
        {
            get
            {
                return _dataViewProperties ?? (_dataViewProperties = new ActivitiesListDataViewProperties());
            }
        }
        #endregion
        #endregion
    }
}
