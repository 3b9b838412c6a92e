/*
 * Builds one delimited text line at a time for export. Text passed to AppendText or Insert is
 * flattened to a single line, and blank text is dropped. The text is quoted when it contains a
 * quote or the delimiter, with inner quotes doubled. The delimiter is a comma or a tab, fixed by
 * the format given to the constructor.
 */
using System;
using System.Text;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    public class TextExportBuilder
    {
        private const string WholeTextIdentifier = "\"";
        private const string WholeTextIdentifier2 = "\"\"";
        private readonly StringBuilder _builder;
        /// <summary>
        /// Stays empty for any format other than Comma or Tab.
        /// </summary>
        private readonly string _delimited = string.Empty;

        internal TextExportBuilder(DelimitedTypes format)
        {
            _builder = new StringBuilder();
            switch (format)
            {
                case DelimitedTypes.Comma:
                    _delimited = ",";
                    break;
                case DelimitedTypes.Tab:
                    _delimited = "\t";
                    break;
            }
        }

        public void Clear()
        {
            _builder.Clear();
        }

        public void AppendText(string text)
        {
            if (text.IsBlank())
            {
                return;
            }
            _builder.Append(FormatText(text));
        }

        public void AppendLine()
        {
            _builder.AppendLine();
        }

        public void AppendDelimited()
        {
            _builder.Append(_delimited);
        }

        public void Insert(int index, string text)
        {
            if (text.IsBlank())
            {
                return;
            }
            _builder.Insert(index, FormatText(text));
        }

        public void InsertLine(int index)
        {
            _builder.Insert(index, Environment.NewLine);
        }

        public void InsertDelimited(int index)
        {
            _builder.Insert(index, _delimited);
        }

        public void Remove(int startIndex, int length)
        {
            _builder.Remove(startIndex, length);
        }

        public void Replace(string oldValue, string newValue)
        {
            _builder.Replace(oldValue, newValue);
        }

        public int Length
        {
            get { return _builder.Length; }
        }

        /// <summary>
        /// First trims line-break characters from both ends, turns a bare \n into the platform
        /// newline, and then turns every newline into a space. Text already wrapped in quotes has
        /// each quote doubled and is wrapped again, so "a" becomes """a""". Any other text has its
        /// quotes doubled and is quoted only when it held a quote or the delimiter; for example,
        /// a,b becomes "a,b" in comma format.
        /// </summary>
        private string FormatText(string text)
        {
            text = text.Trim(Environment.NewLine.ToCharArray());

            if (text.Contains("\n") && !text.Contains(Environment.NewLine))
            {
                text = text.Replace("\n", Environment.NewLine);
            }

            text = text.Replace(Environment.NewLine, " ");

            if (text.Length > 1 && text.StartsWith(WholeTextIdentifier) && text.EndsWith(WholeTextIdentifier))
            {
                text = text.Replace(WholeTextIdentifier, WholeTextIdentifier2);
                return WholeTextIdentifier + text + WholeTextIdentifier;
            }

            var hasIdentifierChar = false;
            if (text.IndexOf(WholeTextIdentifier) >= 0)
            {
                text = text.Replace(WholeTextIdentifier, WholeTextIdentifier2);
                hasIdentifierChar = true;
            }

            // With an empty delimiter, IndexOf returns 0, so every non-blank text reaching this
            // point gets quoted.
            if (!hasIdentifierChar && text.IndexOf(_delimited) >= 0)
            {
                hasIdentifierChar = true;
            }

            if (!hasIdentifierChar && text.IndexOf(Environment.NewLine) >= 0)
            {
                hasIdentifierChar = true;
            }

            if (hasIdentifierChar)
            {
                text = WholeTextIdentifier + text + WholeTextIdentifier;
            }
            return text;
        }

        public override string ToString()
        {
            return _builder.ToString();
        }
    }
}
