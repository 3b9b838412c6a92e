/*
 * Pairs a transaction mode with its display text, which ToString returns.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  public class TransactionFilterItem
  {
    public TransactionMode Mode;
    public string TransactionString;

    public override string ToString()
    {
      return TransactionString;
    }
  }
}
