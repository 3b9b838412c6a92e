/*
 * Provides the locations list report, which loads every location from the data factory and takes
 * no data parameters. It sorts by Identifier and then Name by default. It creates its ribbon
 * filter view and its filter provider lazily, once per instance. The base class sees that provider
 * as BaseFilterProperties, which supplies the location-id and inactive-location filters.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Localisation;
using VALNEVIK.Huxley.RF.API.Localisation.Resources;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using IRibbonControl = Microsoft.Windows.Controls.Ribbon.IRibbonControl;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class LocationsListDataViewModel: ReportDataViewModel<RFLocationsListDataModel>, INonTableReportDataViewModel
    {
        private IRibbonControl _primaryFiltersView = null;
        private LocationsListFilterProperties _locationsListProperties = null;

         /// <summary>
        /// Constructor Initializes the instance of <see cref="LocationsListDataViewModel"/>
        /// </summary>
        /// <param name="context"> The service context.</param>
        /// <param name="dataParameters">The data parameters being passed into the model.</param>  
        public LocationsListDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var presume = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFLocationsListDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The dataParameters argument is not used; the factory call takes no arguments.
            return new ObservableCollection<RFLocationsListDataModel>(RFDataViewModelFactory.GetLocationsListDataModels());
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // A new, empty collection is returned on each call, so this report sends no
            // parameters.
            return new RFDataParameterCollection();
        }


        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Identifier comes first, and Name breaks ties between equal identifiers.
            return new SortDescriptionCollection()
                {
                    new SortDescription("Identifier", ListSortDirection.Ascending),
                    new SortDescription("Name", ListSortDirection.Ascending)
                };
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                DataCollectionView.SortDescriptions.Union(GetDefaultSorting());
            }
            else
            {
                // When the view has no sort descriptions, the base default sorting is applied.
                base.DefaultSortingWhenNoSorting();
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFiltersView == null)
                {
                    // Built on first access and then reused for the life of the view model.
                    _primaryFiltersView =
                        new LocationsListFilterRibbonView(this);
                }
                return _primaryFiltersView;
            }
        }

        public LocationsListFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_locationsListProperties == null)
                {
                    // Created once with this view model as its argument; the same instance is
                    // returned from then on.
                    _locationsListProperties = new LocationsListFilterProperties(this);
                }

                return _locationsListProperties;
            }
        }

        public override ReportFilterProperties<RFLocationsListDataModel> BaseFilterProperties
        {
            get
            {
                return FilterPropertyProvider;
            }
        }
     }
}
