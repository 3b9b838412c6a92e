/*
 * Exposes the fields of a supplier payment history filter group as report filter properties, each
 * marked for serialisation. The ID, amount, session date, PO and supplier invoice number filters
 * are From/To pairs. Category, shipping method, currency and user are lists of ids, and memo is a
 * single text value. Every property reads and writes straight through to the base class's
 * FilterProperties, so this class holds no filter values of its own. Because the setters write
 * through, the constructor and Reset both overwrite whatever FilterProperties held with the same
 * cleared state. Text bounds and the memo are cleared to empty strings, and numeric, date and
 * id-list filters are cleared to null.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models.RecordedSetSelectionData;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Card;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.RecordedSetSelectionData.Purchases;
using VALNEVIK.Huxley.Report.API;
using UILib = VALNEVIK.Huxley.UI.Presentation.Library;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [Serializable]
    public class SupplierPaymentHistoryFilterGroup : Base.ReportEnityFilterGroup<RFSupplierPaymentHistoryDataModel, RFSupplierPaymentHistoryFilterGroup>
    {
        /// <summary>
        /// Marked NonSerialized, so the owning view model is not written out with the group and is
        /// null after binary deserialisation.
        /// </summary>
        [NonSerialized] private SupplierPaymentHistoryDataViewModel DataViewModel;

        /// <summary>
        /// Initializes a new instance of the SupplierPaymentHistoryFilterGroup class.
        /// </summary>
        public SupplierPaymentHistoryFilterGroup(SupplierPaymentHistoryDataViewModel dataViewModel, RFSupplierPaymentHistoryFilterGroup groupFilter)
            : base(groupFilter)
        {
            DataViewModel = dataViewModel;

            // This list matches the one in Reset field for field; a filter added to the class
            // needs its cleared value set in both places.
            IDFromFilter = string.Empty;
            IDToFilter = string.Empty;
            AmountFromFilter = null;
            AmountToFilter = null;
            CategoryFilters = null;
            ShippingMethodFilters = null;
            SessionDateFromFilter = null;
            SessionDateToFilter = null;
            POFromFilter = string.Empty;
            POToFilter = string.Empty;
            SupplierInvoiceNoFromFilter = string.Empty;
            SupplierInvoiceNoToFilter = string.Empty;
            Memo = string.Empty;
            CurrencyFilters = null;
            UserFilters = null;
        }

        public override IEnumerable<RFSupplierPaymentHistoryDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        public override void Reset()
        {
            // The cleared state differs by type: string filters become empty rather than null,
            // while nullable values and id lists become null.
            IDFromFilter = string.Empty;
            IDToFilter = string.Empty;
            AmountFromFilter = null;
            AmountToFilter = null;
            CategoryFilters = null;
            ShippingMethodFilters = null;
            SessionDateFromFilter = null;
            SessionDateToFilter = null;
            POFromFilter = string.Empty;
            POToFilter = string.Empty;
            SupplierInvoiceNoFromFilter = string.Empty;
            SupplierInvoiceNoToFilter = string.Empty;
            Memo = string.Empty;
            CurrencyFilters = null;
            UserFilters = null;
        }

        #region Property filter members

        // ID
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public string IDFromFilter
        {
            // Each bound of a From/To pair is stored as given; this class never compares the two
            // bounds with each other.
            get { return FilterProperties.IDFromFilter; }
            set { FilterProperties.IDFromFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Serialise)]
        public string IDToFilter
        {
            get { return FilterProperties.IDToFilter; }
            set { FilterProperties.IDToFilter = value; }
        }

        // Amount
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public decimal? AmountFromFilter
        {
            // A null bound is the cleared state that Reset and the constructor set.
            get { return FilterProperties.AmountFromFilter; }
            set { FilterProperties.AmountFromFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Serialise)]
        public decimal? AmountToFilter
        {
            get { return FilterProperties.AmountToFilter; }
            set { FilterProperties.AmountToFilter = value; }
        }

        // Category
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public IEnumerable<int> CategoryFilters
        {
            // Holds the selected category ids; null is the cleared state, not an empty selection.
            get { return FilterProperties.CategoryFilters; }
            set
            {
                FilterProperties.CategoryFilters = value;
            }
        }

        // ShippingMethod
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public IEnumerable<int> ShippingMethodFilters
        {
            // Holds the selected shipping method ids and follows the same null-when-cleared rule
            // as the category list.
            get { return FilterProperties.ShippingMethodFilters; }
            set
            {
                FilterProperties.ShippingMethodFilters = value;
            }
        }

        // Date
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public DateTime? SessionDateFromFilter
        {
            // A nullable date, so either end of the session date range can be left open
            // independently of the other.
            get { return FilterProperties.SessionDateFromFilter; }
            set { FilterProperties.SessionDateFromFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Serialise)]
        public DateTime? SessionDateToFilter
        {
            get { return FilterProperties.SessionDateToFilter; }
            set { FilterProperties.SessionDateToFilter = value; }
        }

        // PO
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public string POFromFilter
        {
            // PO bounds are held as text, with an empty string as the cleared value.
            get { return FilterProperties.POFromFilter; }
            set { FilterProperties.POFromFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Serialise)]
        public string POToFilter
        {
            get { return FilterProperties.POToFilter; }
            set { FilterProperties.POToFilter = value; }
        }

        // Supplier Invoice No
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public string SupplierInvoiceNoFromFilter
        {
            // Supplier invoice number bounds follow the same text rules as the PO pair.
            get { return FilterProperties.SupplierInvoiceNoFromFilter; }
            set { FilterProperties.SupplierInvoiceNoFromFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Serialise)]
        public string SupplierInvoiceNoToFilter
        {
            get { return FilterProperties.SupplierInvoiceNoToFilter; }
            set { FilterProperties.SupplierInvoiceNoToFilter = value; }
        }

        // Memo
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public string Memo
        {
            // A single value rather than a From/To pair, cleared to an empty string.
            get { return FilterProperties.Memo; }
            set { FilterProperties.Memo = value; }
        }

        // Currency
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public IEnumerable<int> CurrencyFilters
        {
            // Holds the selected currency ids, with null as the cleared state.
            get { return FilterProperties.CurrencyFilters; }
            set
            {
                FilterProperties.CurrencyFilters = value;
            }
        }

        // User
        [ReportFilterProperty(ReportFilterType.Serialise)]
        public IEnumerable<int> UserFilters
        {
            // Holds the selected user ids, with the same null-when-cleared rule as the other id
            // lists.
            get { return FilterProperties.UserFilters; }
            set { FilterProperties.UserFilters = value; }
        }
        #endregion
    }
}
