/*
 * Supplies the bill picker for report filters. It loads purchase bill rows once from the data
 * factory and keeps them ordered by bill number. It also describes three grid columns that the
 * base selection window uses to show and choose rows: bill number, supplier name and a
 * right-aligned amount.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  public class PurchaseBillSelectionWindow : BaseEntitySelectionWindow<RFPurchaseBillTransactionsDataModel>
  {
    private IEnumerable<RFPurchaseBillTransactionsDataModel> _entityList;
    private List<ColumnInfo> _columns;


    public PurchaseBillSelectionWindow()
    {
    }

    public PurchaseBillSelectionWindow(IEnumerable<int> preSelectedIds)
      : base(preSelectedIds)
    {
    }

    protected override string EntityName
    {
      get { return "Bills"; }
    }

    public override IEnumerable<RFPurchaseBillTransactionsDataModel> EntityList
    {
      get
      {
        if (_entityList == null)
        {
          // The factory is called only on the first read, while the cache field is still null;
          // later reads reuse the cached sequence.
          IEnumerable<RFPurchaseBillTransactionsDataModel> list = RFDataViewModelFactory.GetPurchaseBillListViewModels();
          _entityList = list.OrderBy(t => t.PurchaseNo);
        }
        return _entityList.OrderBy(t => t.PurchaseNo);
      }
    }

    public override IEnumerable<ColumnInfo> Columns
    {
      get
      {
        if (_columns == null)
        {
          _columns = new List<ColumnInfo>();
          _columns.Add(new ColumnInfo { HeaderText = "Bill No.", DataProperty = "PurchaseNo" });
          // The data property is a dotted path, so this column reads CardName from each bill's
          // Card.
          _columns.Add(new ColumnInfo { HeaderText = "Supplier Name", DataProperty = "Card.CardName" });
          _columns.Add(new ColumnInfo { HeaderText = "Amount", DataProperty = "PurchaseAmount", Alignment = System.Windows.HorizontalAlignment.Right, ValueConvertor = new CurrencyConverter() });
        }
        return _columns;
      }
    }
	}
}
