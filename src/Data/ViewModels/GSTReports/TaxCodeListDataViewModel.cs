using System.Collections.ObjectModel;
using System.ComponentModel;

using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;
using VALNEVIK.Huxley.API.Entities;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using Microsoft.Windows.Controls.Ribbon;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;

    /// <summary>
    /// The tax code list data view model.
    /// </summary>
    public class TaxCodeListDataViewModel : ReportDataViewModel<RFTaxCodeDataModel>
    {
        /// <summary>
        /// The _primary filter view.
        /// </summary>
        private IRibbonControl _primaryFilterView;

        /// <summary>
        /// The _filter properties.
        /// </summary>
        private TaxCodeListFilterProperties _filterProperties;

        /// <summary>
        /// Initialises a new instance of the <see cref="TaxCodeListDataViewModel"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="taxcodeParams">
        /// The tax code parameters.
        /// </param>
        public TaxCodeListDataViewModel(
            IRFServiceContext context, RFDataParameterCollection taxcodeParams)
            : base(context, taxcodeParams)
        {
        }

        /// <summary>
        /// The parameters are not used. The tax code list is always loaded in full, and filtering
        /// is applied afterwards through FilterProperties.
        /// </summary>
        protected override ObservableCollection<RFTaxCodeDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var resultCollection = RFDataViewModelFactory.GetTaxCodeListViewModels();
            
            return new ObservableCollection<RFTaxCodeDataModel>(resultCollection);
        }

        /// <summary>
        /// Gets the default sorting for the viewmodel.
        /// </summary>
        /// <returns>
        /// Returns SortDescriptionCollection object.
        /// </returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Sorts by code first, and by description among rows with the same code.
            var sortCollection = new SortDescriptionCollection();
            var sortDef = new SortDescription("Code", ListSortDirection.Ascending);
            var sortType = new SortDescription("Description", ListSortDirection.Ascending);
            sortCollection.Add(sortDef);
            sortCollection.Add(sortType);
            return sortCollection;
        }

        /// <summary>
        /// Defines the primary filter view.
        /// </summary>
        /// <returns>
        /// The <see cref="IRibbonControl"/>.
        /// </returns>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            // Created on first access and reused afterwards, so the ribbon keeps its state for the
            // life of this view model.
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new TaxCodeListFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Gets the FilterProperties.
        /// </summary>
        public override ReportFilterProperties<RFTaxCodeDataModel> BaseFilterProperties
        {
            // Exposes the typed filter properties to the base report, so the base class and this
            // class share one instance.
            get
            {
                return FilterProperties;
            }
        }

        /// <summary>
        /// Gets the FilterProperties.
        /// </summary>
        public TaxCodeListFilterProperties FilterProperties
        {
            // Created lazily and kept, so filter selections persist across reloads until
            // ResetFilters is called.
            get
            {
                if (_filterProperties != null) return _filterProperties;
                _filterProperties = new TaxCodeListFilterProperties();
                return _filterProperties;
            }
        }

        /// <summary>
        /// The reset filters.
        /// </summary>
        public override void ResetFilters()
        {
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }
        
    }

}
