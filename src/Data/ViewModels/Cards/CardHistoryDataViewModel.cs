/*
 * Shared base for card history reports such as the sales-by-customer, sales-by-salesperson and
 * purchase-by-supplier views: it fixes the default sort to card name, picks the primary ribbon
 * filter by the concrete subclass and owns a single CardHistoryFilterProperties instance. The
 * additional-filters window and BaseFilterProperties both reach that same instance, so edits made
 * in the window show up in the report's filter. ResetFilters clears the card filters before the
 * base reset runs.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    public abstract class CardHistoryDataViewModel : ReportDataViewModel<RFCardHistoryDataModel>, ICardHistoryDataViewModel
    {
        public CardHistoryDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
            : base( context, accountParams )
        {
        }

        /// <summary>
        /// Any non-empty user sort is left as is; this only supplies the default when nothing is
        /// sorted.
        /// </summary>
        protected override void OnSorting()
        {
            this.DefaultSortingWhenNoSorting();
        }

        
        /// <summary>
        /// Returns a new collection on each call, sorting by the nested CardSummary.CardName path.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection( )
                {
                    new SortDescription("CardSummary.CardName", ListSortDirection.Ascending)
                };
        }
        
        
        private IRibbonControl _primaryFilterView;
        
        
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    // The checks are independent ifs; a subclass that matches none of the three
                    // types leaves the view null, and the getter tries again on the next access.
                    if (this is SaleHistoryCustomerDataViewModel)
                    {
                       _primaryFilterView = new SaleHistoryCustomerFilterRibbonView( this );
                    }

                    if (this is SaleHistorySalesPersonDataViewModel)
                    {
                        _primaryFilterView = new SaleHistorySalesPersonFilterRibbonView(this);
                    }

                    if ( this is PurchaseHistoryBySupplierDataViewModel )
                    {
                        _primaryFilterView = new PurchaseHistoryBySupplierFilterRibbonView( this );
                    }
                }
                return _primaryFilterView;
            }
        }

        private CardHistoryAdditionalFilters _additionalFiltersView;
        /// <summary>
        /// Created once and bound to this view model so the window edits FilterPropertyProvider's
        /// CardFilterGroup.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFiltersView == null)
                {
                    _additionalFiltersView = new CardHistoryAdditionalFilters(this);
                }
                return _additionalFiltersView;
            }
        }

        /// <summary>
        /// Clears the card ids and custom-list descriptions first, then lets the base class run its
        /// own reset.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override ReportFilterProperties<RFCardHistoryDataModel> BaseFilterProperties
        {
            get { return this.FilterPropertyProvider; }
        }

        private CardHistoryFilterProperties _cardHistoryFilterProperties;
        /// <summary>
        /// Created lazily and reused, so the filter state survives for the life of the view model.
        /// </summary>
        public CardHistoryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_cardHistoryFilterProperties == null)
                {
                    _cardHistoryFilterProperties = new CardHistoryFilterProperties();
                }

                return _cardHistoryFilterProperties;
            }
        }

        /// <summary>
        /// Read from the factory on every access, so it reflects the current financial year at the
        /// moment it is read.
        /// </summary>
        public int FiscalYear
        {
            get { return RFDataViewModelFactory.CurrentFinancialYear; }
        }
    }    
}
