/*
 * Builds the items sales history report. GetDataModels delegates to GetItemSalesHistoryDataModels,
 * which combines the selected item IDs from the SELECTEDITEMS report parameter, a start date and
 * the three custom-list descriptions into RfItemSalesHistoryFilterProperties, and passes them to
 * RFDataViewModelFactory. GetDataParameters stores the provider's ItemFilters back as
 * SELECTEDITEMS, so the selection carries over between runs. The pre-filter view, ribbon, filter
 * properties and additional-filters view are each created on first access and cached.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using Microsoft.Windows.Controls.Ribbon;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Resources.Resources;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
    using VALNEVIK.Huxley.Report.API.FilterProperties;
    using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
    using VALNEVIK.Huxley.RF.Core.Services.Sites;

    public class ItemsSalesHistoryDataViewModel : ReportDataViewModel<RFItemsSalesHistoryDataModel>
    {
        private ReportItemPreFilter _preFilter;
        private IRibbonControl _primaryFilterView;
        private ItemsSalesHistoryFilterProperties _itemsSalesHistoryFilterProperties;
        private ItemsSalesHistoryAdditionalFilters _additionalFiltersView;

        protected override ObservableCollection<RFItemsSalesHistoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return this.GetItemSalesHistoryDataModels(dataParameters);
        }

        public ItemsSalesHistoryDataViewModel(
            IRFServiceContext context,
             RFDataParameterCollection saleParams)
            : base(context, saleParams) { }

        public override IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                return
                    _preFilter ??
                    (_preFilter = new ReportItemPreFilter(this));
            }
        }

        internal ObservableCollection<RFItemsSalesHistoryDataModel> GetItemSalesHistoryDataModels(RFDataParameterCollection dataParameters)
        {
            // The selection is read from the stored report parameter rather than from the
            // dataParameters argument.
            var items = GetReportParameter<IEnumerable<int>>("SELECTEDITEMS");

            // The start date is one year before the current financial year start; for example, a
            // year starting on the first of July yields the first of July a year earlier.
            var filterProperties = new RfItemSalesHistoryFilterProperties()
            {
                StartDate = RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(-1),
                ItemFilters = items
            };

            // The ItemFilterGroup getter never returns null, so this branch always runs and the
            // descriptions are always passed on, even when empty.
            if (FilterPropertyProvider.ItemFilterGroup != null)
            {
                filterProperties.FilterGroup = new RfItemFilterGroup()
                {
                    CustomListDesc1 = FilterPropertyProvider.ItemFilterGroup.CustomListDesc1,
                    CustomListDesc2 = FilterPropertyProvider.ItemFilterGroup.CustomListDesc2,
                    CustomListDesc3 = FilterPropertyProvider.ItemFilterGroup.CustomListDesc3
                };
            }

            var models = RFDataViewModelFactory.GetItemsSalesHistoryViewModels(filterProperties);

            // Written back after the query so that HasFilters and the next GetDataParameters call
            // see the same item IDs used for these rows.
            FilterPropertyProvider.ItemFilters = items;
            return new ObservableCollection<RFItemsSalesHistoryDataModel>(models);
        }

        #region RFDataViewModel implementation

        /// <summary>
        /// Only the item selection is stored as a parameter. Custom-list descriptions persist
        /// solely on the provider's ItemFilterGroup.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("SELECTEDITEMS", this.FilterPropertyProvider.ItemFilters);
            return DataParameters;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return _primaryFilterView ?? (_primaryFilterView = new ItemsSalesHistoryFilterRibbonView(this));
            }
        }

        /// <summary>
        /// The provider reset nulls ItemFilters and resets the group's descriptions and indexes,
        /// and only then does the base reset run.
        /// </summary>
        public override void ResetFilters()
        {
            this.FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        #region IReportDataViewModel Implementation

        public override ReportFilterProperties<RFItemsSalesHistoryDataModel> BaseFilterProperties
        {
            get { return this.FilterPropertyProvider; }
        }

        /// <summary>
        /// Created on first access. The ribbon, the additional-filters window and the data query
        /// all read this single instance.
        /// </summary>
        public ItemsSalesHistoryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_itemsSalesHistoryFilterProperties == null)
                {
                    _itemsSalesHistoryFilterProperties = new ItemsSalesHistoryFilterProperties();
                }

                return _itemsSalesHistoryFilterProperties;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFiltersView == null)
                {
                    _additionalFiltersView = new ItemsSalesHistoryAdditionalFilters(this);
                }

                return _additionalFiltersView;
            }
        }
        #endregion

        #endregion
    }
}
