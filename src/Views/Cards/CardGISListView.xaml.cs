/*
 * Card GIS list report view that hides its header and footer, disables cell drill-down and
 * rewrites the column header row of its text export.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.RF.Reports.Views.Base;


namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
    /// <summary>Interaction logic for CardGISListView.xaml</summary>
    [Serializable]
    public partial class CardGISListView
    {
        public CardGISListView()
        {
            InitializeComponent();

            ViewParts.Header.Visibility = Visibility.Collapsed;
            ViewParts.Footer.Visibility = Visibility.Collapsed;
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            return false;
        }

        /// <summary>Override this method to hit the text export before the date is written to the CSV.</summary>
        public override void OnExportTextRow(TextExportEventArgs args)
        {
            // Page header and footer rows are dropped from the export entirely.
            if (args.Type == ContentTypes.PageHeader || args.Type == ContentTypes.PageFooter)
            {
                args.Cancel = true;
                return;
            }

            // Data rows and all other non-header rows pass through unchanged; only the column
            // header row is rebuilt.
            if (args.Type != ContentTypes.ColumnHeader)
            {
                return;
            }

            // The default header text is replaced by the contents of visible cells only, separated
            // by delimiters. For example, visible A, hidden B and visible C give A, a delimiter,
            // then C.
            args.TextBuilder.Clear();
            foreach (var cell in args.Cells)
            {
                if (!cell.Visible)
                {
                    continue;
                }
                if (args.TextBuilder.Length > 0)
                {
                    args.TextBuilder.AppendDelimited();
                }
                args.TextBuilder.AppendText(cell.Content);
            }
            args.TextBuilder.AppendLine();
        }
    }
}
