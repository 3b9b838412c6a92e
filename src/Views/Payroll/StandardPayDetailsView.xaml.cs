/*
 * Code-behind for a standard pay details report view that rewrites the text-export rows for group
 * footers and column headers so they contain only the visible cells.
 */
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System;
using System.Windows;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
    /// <summary>
    /// Interaction logic for StandardPayDetailsView.xaml
    /// </summary>
    public partial class StandardPayDetailsView : Views.Base.ReportView
    {
        public StandardPayDetailsView()
        {
            this.InitializeComponent();
        }
        public override void OnExportTextRow(Documents.Export.TextExportEventArgs args)
        {
            // Other row types keep the text the base export built.
            if (args.Type == Documents.Export.ContentTypes.GroupFooter
               || args.Type == Documents.Export.ContentTypes.ColumnHeader)
            {
                args.TextBuilder.Clear();
                bool firstVisible = true;

                foreach (Documents.Export.MatrixCell cell in args.Cells)
                {
                    if (cell.Visible)
                    {
                        // The delimiter goes before each visible cell except the first, so cells
                        // A, hidden B and C export as A, delimiter, C.
                        if (!firstVisible)
                        {
                            args.TextBuilder.AppendDelimited();
                        }

                        args.TextBuilder.AppendText(cell.Content);
                        firstVisible = false;
                    }
                }
                args.TextBuilder.AppendLine();
            }
        }
    }
}
