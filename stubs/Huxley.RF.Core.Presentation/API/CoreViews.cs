// Stand-in for the host's RF API view contracts (VALNEVIK.Huxley.RF.API.Core.Views).
using System.ComponentModel;
using System.Windows.Documents;

namespace VALNEVIK.Huxley.RF.API.Core.Views
{
    /// <summary>A report view shown in a workspace.</summary>
    public interface IRFView
    {
        ViewMode Mode { get; set; }
    }

    /// <summary>A data view model that exposes its records as a collection view.</summary>
    public interface IRFDataCollectionViewModel
    {
        ICollectionView DataCollectionView { get; }
    }

    /// <summary>The print preview of a workspace.</summary>
    public interface IRFPrintView
    {
        bool IsDocumentLoaded { get; }

        bool IsDocumentReady { get; }

        bool HasPages { get; }

        void Print(object printTicket);

        void ShowPrintPreview(IDocumentPaginatorSource document);

        void SaveAsXps(string fileName, object docPrintTicket);

        byte[] GetXps(object docPrintTicket);
    }
}
