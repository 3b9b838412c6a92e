/*
 * Wraps a DataGridCell so a drilldown flag can be kept in the cell's Tag. The constructor reuses
 * the DictionaryEx already in the Tag or starts a new one, and the property reads and writes that
 * dictionary. Persist must be called to store a new dictionary back into the Tag.
 */
using VALNEVIK.Huxley.Utilities.Collections;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base
{
    internal class CustomDataGridCell
    {
        readonly DataGridCell _cell;
        private const string KeyName_DrilldownStyleIsSet = "DrilldownStyleIsSet";

        public CustomDataGridCell(DataGridCell cell)
        {
            _cell = cell;

            LoadTag();
        }

        void LoadTag()
        {
            // Any other non-null Tag value is left in place until Persist overwrites it with the
            // dictionary.
            if (_cell.Tag != null && _cell.Tag is DictionaryEx)
            {
                _dict = _cell.Tag as DictionaryEx;
            }
            else
            {
                _dict = new DictionaryEx();
            }
        }

        DictionaryEx _dict;

        public bool DrilldownStyleIsSet
        {
            get
            {
                bool output;
                // Yields false both when GetValue reports no value for the key and when the stored
                // value is false.
                return _dict.GetValue<bool>(KeyName_DrilldownStyleIsSet, out output) && output;
            }
            set
            {
                _dict[KeyName_DrilldownStyleIsSet] = value;
            }
        }

        public void Persist()
        {
            _cell.Tag = _dict;
        }
    }
}
