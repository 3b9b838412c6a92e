using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base
{
    /// <summary>
    /// The internal Grid used in NonTableBasedReportViews to contain the data controls for a record.
    /// </summary>
    public class ReportNonTableItemDataGrid : Grid
    {
        public ReportNonTableItemDataGrid()
        {
            // Add 50 row definitions, so automatically expand for any rows that the view adds
            // to the NonTableItemPresenter.
            for (var i = 0; i < 50; i++)
            {
                RowDefinitions.Add(
                    new RowDefinition
                    {
                        Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Auto)
                    }
                );
            }
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());
        }
    }
}
