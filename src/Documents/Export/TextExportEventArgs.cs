/*
 * Carries one assembled export line to a handler: the format, the row's content type, its source
 * cells and the builder that holds the text. Content reads the builder when it is accessed, so
 * whatever a handler changes through TextBuilder is what gets written. Cancel, inherited from
 * CancelEventArgs, lets the handler skip the line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
    public class TextExportEventArgs : CancelEventArgs
    {
        internal TextExportEventArgs(DelimitedTypes format, ContentTypes type, IEnumerable<MatrixCell> cells, TextExportBuilder textBuilder)
        {
            ExportFormat = format;
            Type = type;
            Cells = cells;
            TextBuilder = textBuilder;
        }

        public DelimitedTypes ExportFormat { get; private set; }

        public ContentTypes Type { get; private set; }

        public IEnumerable<MatrixCell> Cells { get; private set; }

        public TextExportBuilder TextBuilder { get; private set; }

        public String Content { get { return TextBuilder.ToString(); } }
    }
}
