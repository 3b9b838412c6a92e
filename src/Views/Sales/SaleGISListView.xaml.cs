/*
 * Lays out the GIS sale list report and shapes its plain-text export. The constructor collapses
 * the view's header and footer parts. Cell drilldown is refused for every column. Text export
 * drops page header and footer rows and rebuilds the column header row from visible cells, while
 * other row types pass through unchanged.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
    using VALNEVIK.Huxley.RF.Resources;
    using VALNEVIK.Huxley.RF.Reports.Views.Base;
    using VALNEVIK.Huxley.RF.Core.Presentation;
    using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    using VALNEVIK.Huxley.RF.Reports.Documents;
    using VALNEVIK.Huxley.RF.Reports.Documents.Export;

    [Serializable]
    public partial class SaleGISListView : ReportView
    {
        public SaleGISListView()
        {
            this.InitializeComponent();
            // Both view parts are collapsed, so only the list itself is shown.
            this.ViewParts.Header.Visibility = Visibility.Collapsed;
            this.ViewParts.Footer.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// No column or row in this list offers drilldown.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            return false;
        }
        
        public override void OnExportTextRow(TextExportEventArgs args)
        {
            switch (args.Type)
            {
                case ContentTypes.PageHeader:
                case ContentTypes.PageFooter:
                    // Cancelled rows never reach the exported text.
                    args.Cancel = true;
                    break;
                case ContentTypes.ColumnHeader:
                    // The default header text is discarded so that hidden columns leave no entry.
                    args.TextBuilder.Clear();
                    foreach (var c in args.Cells)
                    {
                        if (c.Visible)
                        {
                            // A delimiter is added only once text exists, so the header never
                            // starts with one. For example, visible A and C around a hidden B give
                            // "A", delimiter, "C".
                            if (args.TextBuilder.Length > 0)
                                args.TextBuilder.AppendDelimited();
                            args.TextBuilder.AppendText(c.Content);
                        }
                    }
                    args.TextBuilder.AppendLine();
                    break;            
            }
        }
    }
}
