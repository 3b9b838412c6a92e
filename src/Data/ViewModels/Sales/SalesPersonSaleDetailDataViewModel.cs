/*
 * Drives the salesperson sale detail report. It loads customer sale detail rows for a date range,
 * a status and the selected salesperson cards, and keeps salesperson name and group type at the
 * front of any user sort. In multi-currency mode it switches grand and footer totals whenever the
 * filters change. The filter properties, both filter views and the view properties are created on
 * first access and cached. GetDataParameters puts the chosen salesperson ids into SELECTEDCARDS
 * before deferring to the base.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Resources;

using System.Collections;

using VALNEVIK.Huxley.RF.Resources.Reports.Sales;

using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;
using VALNEVIK.Huxley.RF.Services.Currency;
using VALNEVIK.Huxley.UI.Framework.Common;
using VALNEVIK.Huxley.RF.Services.ReportService;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    #region SalesPersonSaleDetailDataViewModel
	/// <summary>
    /// A data view model object for SalesPersonSaleDetailDataView
    /// </summary>
     public class SalesPersonSaleDetailDataViewModel : BaseSaleDataViewModel<RFCustomerSaleDetailDataModel>        
    {
        private SalesPersonSaleFilterRibbonView _primaryFilterView;
        private SalesPersonSaleDetailAdditionalFilters _AdditionalFiltersView;
        private NewSalesPersonSaleFilterProperties<RFCustomerSaleDetailDataModel> _filterPropertyProvider;
        private SalesPersonSaleDetailDataViewProperties _dataViewProperties;
     #region Constructor & De-constructor
     /// <summary>
     /// constructor
     /// </summary>
     /// <param name="context">See base class for more details</param>
     /// <param name="saleParams">See base class for more details</param>
     public SalesPersonSaleDetailDataViewModel(IRFServiceContext context,RFDataParameterCollection saleParams)
         : base(context,saleParams)
     {
         // Subscribing here means every filter change re-checks the total settings for as long as
         // this object lives.
         DataFiltersChanged += new EventHandler(OnDataFiltersChanged);
     }
       
     /// <summary>
    ///  Add Additional on filter apply, in this case it's for forign currency ,
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
     private void OnDataFiltersChanged(object sender, EventArgs e)
     {

         // Outside multi-currency mode, the grand and footer total flags are left as they are.
         if (RFDataViewModelFactory.UseMultiCurrency)
         {
             var filter = (ISalesPersonSaleFilterProperties)FilterPropertyProvider;
             // The grand total is shown only for a single currency, and footer totals are hidden
             // when rows stay in their original currencies.
             DataViewProperties.ShowGrandTotal = filter.IsSingleCurrency;
             DataViewProperties.HideFooterTotal = filter.IsUsingOriginalCurrency;
         }
     }

     #endregion
     /// <summary>
     /// Gets the datacollection
     /// </summary>
     /// <param name="dataParameters"></param>
     /// <returns></returns>
     protected override ObservableCollection<RFCustomerSaleDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
     {
         // Unlike the date-only check elsewhere, STATUS is also required; if any of the three keys
         // is missing, the parameters are rebuilt.
         if ((dataParameters == null) || (!dataParameters.ContainsKey("FROMDATE")) ||
             (!dataParameters.ContainsKey("TODATE")) ||
             (!dataParameters.ContainsKey("STATUS")))
         {
             dataParameters = GetDataParameters();
         }

         // The from date defaults to the first day of the current month and the to date to today,
         // so a report run mid-month covers month to date.
         DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
         DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
         SaleReportStatus saleReportStatus = GetReportParameter<SaleReportStatus>("STATUS");
         // SELECTEDCARDS is written only once the filter provider exists (see GetDataParameters),
         // so before that this reads whatever the parameters already hold.
         IEnumerable<int> selectedCards = GetReportParameter<IEnumerable<int>>("SELECTEDCARDS");

         return new ObservableCollection<RFCustomerSaleDetailDataModel>(
             RFDataViewModelFactory.GetCustomerSaleDetailViewModels(fromDate, toDate, saleReportStatus, selectedCards, null));
     }

     /// <summary>
     /// Overridden to control sorting
     /// 1, Employee Name, 2, Group By Type, 3, Filters
     /// </summary>
     protected override void OnSorting()
     {
         // When the user has sorted, salesperson name is inserted at index 0 and group type at
         // index 1, but only if each is missing. For example, [DateOccurred] becomes [CardName,
         // GroupBy.Type, DateOccurred]. An existing key is not moved, so [DateOccurred, CardName]
         // becomes [DateOccurred, GroupBy.Type, CardName].
         if (DataCollectionView.SortDescriptions.Count > 0)
         {
             if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "SalePerson.CardName"))
             {
                 DataCollectionView.SortDescriptions.Insert(0,
                     new System.ComponentModel.SortDescription("SalePerson.CardName", ListSortDirection.Ascending));
             }

             if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "GroupBy.Type"))
             {
                 DataCollectionView.SortDescriptions.Insert(1,
                     new System.ComponentModel.SortDescription("GroupBy.Type", ListSortDirection.Ascending));
             }
         }
         else
         {
             DefaultSortingWhenNoSorting();
         }
     }

     /// <summary>
     /// Seven keys group rows by salesperson, then by group type and identifier, then order them by
     /// date and event. Only ItemOrAccount is descending.
     /// </summary>
     public override SortDescriptionCollection GetDefaultSorting()
     {
         return new SortDescriptionCollection
            {
                new SortDescription ("SalePerson.CardName",ListSortDirection.Ascending ),
                new SortDescription ("GroupBy.Type",ListSortDirection.Ascending ),
                new SortDescription ("GroupBy.Identifier",ListSortDirection.Ascending ),
                new SortDescription ("DateOccurred",ListSortDirection.Ascending ),
                new SortDescription ("EventId",ListSortDirection.Ascending ),			
                new SortDescription ("ItemOrAccount",ListSortDirection.Descending ),			
                new SortDescription ("LineDescription",ListSortDirection.Ascending )};
     }
     #region   Properties     
        /// <summary>
        /// Single Select, from date and to date filter ribbon view
        /// </summary>
     public override ISalePrimaryFiltersRibbonView PrimaryFiltersView
     {
         get
         {
             if (_primaryFilterView == null)
             {
                 // The primary ribbon view is created once and bound to this view model.
                 _primaryFilterView = new SalesPersonSaleFilterRibbonView(this);
             }
             return _primaryFilterView;
         }
     }
        /// <summary>
        /// Grouping and sorting filty ribbon view
        /// </summary>
     public override IReportAdditionalFiltersView AdditionalFiltersView
     {
         get
         {
             if (_AdditionalFiltersView == null)
             {
                 // The additional-filters view is created once; its result mapping reads
                 // FilterPropertyProvider.
                 _AdditionalFiltersView = new SalesPersonSaleDetailAdditionalFilters(this);
             }
             return _AdditionalFiltersView;
         }
     }

     /// <summary>
     /// Gets the all the filter criteria to do a localized filtering 
     /// </summary>
     public override BaseSaleFilterProperties<RFCustomerSaleDetailDataModel> FilterPropertyProvider
     {
         get
         {
             if (_filterPropertyProvider == null)
             {
                 // Unlike the views, the filter properties are built without a reference to this
                 // view model. The multi-currency handler and the additional-filter mapping both
                 // cast this same instance.
                 _filterPropertyProvider = new NewSalesPersonSaleFilterProperties<RFCustomerSaleDetailDataModel>();
             }
             return _filterPropertyProvider;
         }
     }
       
        ///<summary>
        /// Report's data View Properties
        /// </summary>
     public override BaseSaleDataViewProperties<RFCustomerSaleDetailDataModel> DataViewProperties
     {
         get
         {
             if (_dataViewProperties == null)
             {

                 // A plain SalesPersonSaleDetailDataViewProperties is returned under the base
                 // type, and the filter-change handler sets its total flags.
                 _dataViewProperties = new SalesPersonSaleDetailDataViewProperties();
             }
             return _dataViewProperties;
         }
     }
     #endregion
     #region Data or Parameter Setter and Getter 
     public override RFDataParameterCollection GetDataParameters()
     {
         // Reading the field rather than the property avoids creating the provider just to build
         // parameters. Until it exists, SELECTEDCARDS keeps whatever value it already had.
         if (_filterPropertyProvider != null)
         {
             SetReportParameter("SELECTEDCARDS", _filterPropertyProvider.SalesPersonFilters);
         }

         return base.GetDataParameters();
     }
     #endregion
    }

    #endregion
}
