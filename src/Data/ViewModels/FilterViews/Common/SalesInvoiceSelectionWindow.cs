/*
 * Supplies the sales invoice picker for report filters. It loads invoices from the data factory
 * once, orders them by invoice number, and shows columns for the number, the customer name and the
 * amount. There is no ResetEntityList override or mapping attribute here, so the loaded list lasts
 * for the life of the object and the base class handles selection alone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class SalesInvoiceSelectionWindow : BaseEntitySelectionWindow<RFSalesInvoiceTransactionsDataModel>
    {
        #region Fields

        private IEnumerable<RFSalesInvoiceTransactionsDataModel> _entityList;
        private List<ColumnInfo> _columns;

        #endregion

        #region Constructors

        public SalesInvoiceSelectionWindow()
        {
        }

        public SalesInvoiceSelectionWindow(IEnumerable<int> preSelectedIds)
            : base(preSelectedIds)
        {
        }
        #endregion

        protected override string EntityName => "Invoices";

        #region Overrides of BaseEntitySelectionWindow<RFSalesInvoiceTransactionsDataModel>

        public override IEnumerable<RFSalesInvoiceTransactionsDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
                    var list = RFDataViewModelFactory.GetSalesInvoiceListViewModels();
                    // Ordered here when cached. The return statement applies the same ordering
                    // again on each read, so results come back sorted by InvoiceNo either way.
                    _entityList = list.OrderBy(t => t.InvoiceNo);
                }
                return _entityList.OrderBy(t => t.InvoiceNo);
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                if (_columns == null)
                {
                    // Customer Name binds to the path Card.CardName, through the invoice's Card
                    // property. A nameof expression would give only the last segment, so the path
                    // is written as a string. Amount is formatted through CurrencyConverter and
                    // right aligned.
                    _columns = new List<ColumnInfo>
                               {
                                   new ColumnInfo { HeaderText = "Invoice No.", DataProperty = nameof(RFSalesInvoiceTransactionsDataModel.InvoiceNo) },
                                   new ColumnInfo { HeaderText = "Customer Name", DataProperty = "Card.CardName" },
                                   new ColumnInfo { HeaderText = "Amount", Alignment = HorizontalAlignment.Right, ValueConvertor = new CurrencyConverter(), DataProperty = nameof(RFSalesInvoiceTransactionsDataModel.InvoiceAmount) }
                    };
                }
                return _columns;
            }
        }

        #endregion

    }
}
