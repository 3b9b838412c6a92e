/*
 * Filters location rows by an optional id list and by visibility, and shows inactive locations by
 * default. HasFilters reports true exactly when BuildFilters would add a clause.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class LocationsListFilterProperties : ReportFilterProperties<RFLocationsListDataModel>
    {
        public LocationsListFilterProperties(LocationsListDataViewModel dataViewModel)
        {
            // Defaults to true, so locations whose IsVisible is false are shown until the user
            // excludes them.
            IncludeInActive = true;   
        }

        public override void ResetFilters()
        {
            LocationsListFilters = null;
            // Returns to the constructor's state: no id list and inactive locations shown.
            IncludeInActive = true;  
        }

        protected override Expression<Func<RFLocationsListDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFLocationsListDataModel>();

            if (LocationsListFilters != null)
            {
                // Null means all ids; an empty list matches none.
                predicate = predicate.And(a => LocationsListFilters.Contains(a.Id));
            }

            if (!IncludeInActive)
            {
                // Only visible locations remain when inactive ones are excluded.
                predicate = predicate.And(a => a.IsVisible);
            }

            return predicate;
        }

        [ReportFilterProperty(ReportFilterType.LocationsFilter)]
        public IEnumerable<int> LocationsListFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.LocationsFilter)]
        public bool IncludeInActive { get; set; }

        public override bool HasFilters
        {
            get
            {
                // Mirrors the two conditions in BuildFilters.
                return LocationsListFilters != null || !IncludeInActive;
            }
        }
    }
}
