// Stand-in for the host's report view base (VALNEVIK.Huxley.RF.Core.Presentation.Views).
using System.Collections.Generic;
using System.IO;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using VALNEVIK.Huxley.RF.API.Core.Commands;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Dialogs;

// The default template of RFViewBase is in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace VALNEVIK.Huxley.RF.Core.Presentation.Views
{
    /// <summary>One area (header, body or footer) of a report page; it is as high as its items.</summary>
    public class RFViewPartBase : Grid
    {
    }

    /// <summary>The header, body and footer areas of a report view.</summary>
    public class RFViewParts
    {
        public RFViewParts()
        {
            Header = new RFViewPartBase();
            Body = new RFViewPartBase();
            Footer = new RFViewPartBase();
        }

        public RFViewPartBase Header { get; private set; }

        public RFViewPartBase Body { get; private set; }

        public RFViewPartBase Footer { get; private set; }
    }

    /// <summary>
    /// Base control of every report view: page layout, the header/body/footer areas, the view mode
    /// and the view models the view is bound to.
    /// </summary>
    public class RFViewBase : Control, IRFView
    {
        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(ViewMode), typeof(RFViewBase),
                new PropertyMetadata(ViewMode.Print, OnModePropertyChanged));

        /// <summary>A4 portrait in device-independent pixels: the default page.</summary>
        private static readonly Size A4 = new Size(793.7, 1122.5);

        private readonly RFViewParts _viewParts = new RFViewParts();
        private IRFCommandService _commandService;

        static RFViewBase()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RFViewBase), new FrameworkPropertyMetadata(typeof(RFViewBase)));
        }

        public RFViewBase(ViewMode viewMode)
        {
            Mode = viewMode;
            DataContextChanged += (sender, e) => OnViewDataContextChanged(e);
            Loaded += (sender, e) => OnLoaded(e);
        }

        public ViewMode Mode
        {
            get { return (ViewMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>The data view model the report shows.</summary>
        public IRFDataViewModel DataViewModel { get; set; }

        /// <summary>The workspace view model that owns this view.</summary>
        public IRFWorkspaceViewModel WorkspaceViewModel { get; set; }

        /// <summary>The application window the view is shown in.</summary>
        public IRFApplicationWindow OwnerAppWindow { get; set; }

        /// <summary>Command service of the ribbon the view is shown with; the view hears its commands.</summary>
        public IRFCommandService CommandService
        {
            get { return _commandService; }
            set
            {
                _commandService = value;
                _commandService.CommandExecuted += OnCommandServiceCommandExecuted;
                _commandService.CanExecuteCommand += CanCommandServiceCommandExecute;
            }
        }

        /// <summary>Selection service of the design surface.</summary>
        public IRFComponentSelectionService SelectionService { get; set; }

        public RFViewParts ViewParts
        {
            get { return _viewParts; }
        }

        public IEnumerable<RFViewPartBase> Parts
        {
            get { return new[] { _viewParts.Header, _viewParts.Body, _viewParts.Footer }; }
        }

        public RFViewPartBase ActiveViewPart { get; set; }

        public UIElementCollection HeaderItems
        {
            get { return _viewParts.Header.Children; }
        }

        public UIElementCollection BodyItems
        {
            get { return _viewParts.Body.Children; }
        }

        public UIElementCollection FooterItems
        {
            get { return _viewParts.Footer.Children; }
        }

        public FrameworkElement HeaderAreaContainer
        {
            get { return _viewParts.Header; }
        }

        public FrameworkElement BodyAreaContainer
        {
            get { return _viewParts.Body; }
        }

        public FrameworkElement FooterAreaContainer
        {
            get { return _viewParts.Footer; }
        }

        public Size PageSize { get; set; } = A4;

        public Size PageSizeAsPortrait { get; set; } = A4;

        public Size ActualSize
        {
            get { return new Size(ActualWidth, ActualHeight); }
        }

        public Thickness PageMargin { get; set; } = new Thickness(48);

        public PageMarginName MarginName { get; set; }

        public PageOrientation Orientation { get; set; } = PageOrientation.Portrait;

        public PageMediaSize PageMediaSize { get; set; } = new PageMediaSize(PageMediaSizeName.ISOA4, A4.Width, A4.Height);

        public Brush PageColor { get; set; }

        public RFWatermark Watermark { get; set; }

        public bool IsSeparatePagesDesired { get; set; }

        public bool IsSeparatePagesEnabled { get; set; }

        public bool ShowZebraStripesInGrids { get; set; }

        /// <summary>True when the view was loaded from a saved custom report.</summary>
        public bool LoasAsCustomReport { get; set; }

        public virtual bool IsProcessed
        {
            get { return false; }
        }

        protected virtual void OnLoaded(RoutedEventArgs e)
        {
        }

        protected virtual void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        public virtual void OnViewModeChanged(DependencyObject view, DependencyPropertyChangedEventArgs args)
        {
        }

        protected virtual void OnInsertFieldsCommandExecuted(RFCommandExecutedEventArgs e)
        {
        }

        protected virtual void OnImageInserting(RFImage image)
        {
        }

        protected virtual void OnCommandServiceCommandExecuted(object sender, RFCommandExecutedEventArgs e)
        {
        }

        protected virtual void CanCommandServiceCommandExecute(object sender, CanExecuteRFCommandEventArgs e)
        {
        }

        public virtual void CleanObjects()
        {
        }

        private static void OnModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as RFViewBase;
            if (view != null)
            {
                view.OnViewModeChanged(d, e);
            }
        }
    }

    /// <summary>
    /// Print preview shown by a workspace: shows the document's pages, prints them and writes
    /// them as XPS.
    /// </summary>
    public class RFPrintView : ContentControl, IRFPrintView
    {
        private IDocumentPaginatorSource _document;

        public ScrollViewer DocumentScrollViewer { get; set; }

        public bool IsDocumentLoaded { get; private set; }

        public bool IsDocumentReady
        {
            get { return IsDocumentLoaded && _document.DocumentPaginator.IsPageCountValid; }
        }

        public bool HasPages
        {
            get { return IsDocumentLoaded && _document.DocumentPaginator.PageCount > 0; }
        }

        public void Print(object printTicket)
        {
            var dialog = new PrintDialog();
            if (printTicket is PrintTicket)
            {
                dialog.PrintTicket = (PrintTicket)printTicket;
            }
            if (dialog.ShowDialog() == true)
            {
                dialog.PrintDocument(_document.DocumentPaginator, string.Empty);
            }
        }

        /// <summary>
        /// Shows each page in a page view; the document itself may still belong to another viewer.
        /// </summary>
        public void ShowPrintPreview(IDocumentPaginatorSource document)
        {
            _document = document;
            IsDocumentLoaded = true;
            var pages = new StackPanel();
            for (var i = 0; i < document.DocumentPaginator.PageCount; i++)
            {
                pages.Children.Add(new DocumentPageView { DocumentPaginator = document.DocumentPaginator, PageNumber = i });
            }
            DocumentScrollViewer = new ScrollViewer { Content = pages };
            Content = DocumentScrollViewer;
        }

        public void SaveAsXps(string fileName, object docPrintTicket)
        {
            File.Delete(fileName);
            using (var xps = new XpsDocument(fileName, FileAccess.ReadWrite))
            {
                XpsDocument.CreateXpsDocumentWriter(xps).Write(_document.DocumentPaginator, docPrintTicket as PrintTicket);
            }
        }

        public byte[] GetXps(object docPrintTicket)
        {
            var fileName = Path.GetTempFileName();
            try
            {
                SaveAsXps(fileName, docPrintTicket);
                return File.ReadAllBytes(fileName);
            }
            finally
            {
                File.Delete(fileName);
            }
        }
    }
}
