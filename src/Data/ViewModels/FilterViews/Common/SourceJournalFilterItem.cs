/*
 * Holds a source journal key and its display name; ToString gives the name to the combo box.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  public class SourceJournalFilterItem
  {

    public SourceJournalFilterItem()
    {

    }

    public int Source;
    public string SourceName;

    public override string ToString()
    {
      return SourceName;
    }

  }
}
