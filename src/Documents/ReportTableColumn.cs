/*
 * A table column that carries a header caption and the Binding that ReportTableRow applies to each
 * data cell's text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Data;


namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportTableColumn : TableColumn
    {
        #region Fields
        /// <summary>
        /// Defaults to an empty Binding, which binds to the whole DataContext.
        /// </summary>
        private Binding _dataBinding = new Binding();
        #endregion

        public ReportTableColumn()
        { 
        }

        public Binding DataBinding
        {
            get { return _dataBinding; }
            set { _dataBinding = value; }
        }

        public string Caption { get; set; }
    }
}
