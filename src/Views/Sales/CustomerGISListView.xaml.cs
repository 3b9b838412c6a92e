/*
 * Lays out the GIS customer list report and shapes its plain-text export. The constructor hides
 * the view's header and footer parts and hooks row loading. As the grid loads each row, the row's
 * customer data model is stamped with the filter's original-currency flag. Cell drilldown is
 * turned off for every column. During text export, page header and footer rows are dropped and the
 * column header row is rebuilt from the visible cells only.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;
    using VALNEVIK.Huxley.RF.Core.Presentation;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Views.Base;
    using VALNEVIK.Huxley.RF.Resources;
    using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
    using VALNEVIK.Huxley.RF.Documents.Controls.ViewComponents;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    using VALNEVIK.Huxley.RF.Reports.Documents;
    using VALNEVIK.Huxley.RF.Reports.Documents.Export;

    [Serializable]
    public partial class CustomerGISListView : ReportView
    {
        /// <summary>
        /// Typed access to the base DataViewModel; the `as` cast yields null when the view model is
        /// of another type. Row loading reads the currency filter through it.
        /// </summary>
        private GISCustomerDataViewModel GISCustomerDVM
        {
            get
            {
                return this.DataViewModel as GISCustomerDataViewModel;
            }
        }

        public CustomerGISListView()
        {
            this.InitializeComponent();
            // Hooked here so that every row is stamped with the currency flag as the grid loads
            // it.
            this.ReportDataListView.LoadingRow += new EventHandler<DataGridRowEventArgs>(ReportDataListView_LoadingRow);

            this.ViewParts.Header.Visibility = Visibility.Collapsed;
            this.ViewParts.Footer.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Copies the filter's original-currency setting onto the row's data model. Items that are
        /// not RFGISCustomerDataModel are left as they are.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var data = e.Row.Item as RFGISCustomerDataModel;
            if (data == null)
                return;

            data.IsUsingOriginalCurrency = this.GISCustomerDVM.FilterPropertyProvider.IsUsingOriginalCurrency;
        }

        /// <summary>
        /// Drilldown is refused for every column and row in this list.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            return false;
        }

        public override void OnExportTextRow(TextExportEventArgs args)
        {
            switch (args.Type)
            {
                // Page header and footer rows are cancelled, so they never reach the exported
                // text.
                case ContentTypes.PageHeader:
                case ContentTypes.PageFooter:
                    args.Cancel = true;
                    break;
                case ContentTypes.ColumnHeader:
                    // The default header text is cleared so it can be rebuilt from visible columns
                    // only.
                    args.TextBuilder.Clear();
                    foreach (var c in args.Cells)
                    {
                        if (c.Visible)
                        {
                            // A delimiter goes only between entries, never before the first. For
                            // example, visible A, hidden B and visible C produce "A", delimiter,
                            // "C".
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
