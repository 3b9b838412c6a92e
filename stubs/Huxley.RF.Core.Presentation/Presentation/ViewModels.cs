// Stand-in for the host's workspace and ribbon view models (VALNEVIK.Huxley.RF.Core.Presentation.ViewModels).
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.Commands;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Serialization;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;
using VALNEVIK.Huxley.UI.Utilities;

namespace VALNEVIK.Huxley.RF.Core.Presentation.ViewModels
{
    /// <summary>
    /// Base of every report workspace: owns the report view and its data view model, and offers
    /// preview, save, export and e-mail operations that the report workspaces override.
    /// </summary>
    public abstract class RFWorkspaceViewModel<RV, RDVM> : IRFWorkspaceViewModel
        where RV : class
        where RDVM : class
    {
        private RFPrintView _printView;

        /// <summary>
        /// Creates the report's data view model, with the constructor its class has (context and
        /// parameters, or the parameters only), and then its view, as the host does when it
        /// constructs a workspace.
        /// </summary>
        protected RFWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
        {
            var withContext = typeof(RDVM).GetConstructor(new[] { typeof(IRFServiceContext), typeof(RFDataParameterCollection) });
            DataViewModel = (IRFDataViewModel)(withContext != null
                ? withContext.Invoke(new object[] { context, dataParameters })
                : typeof(RDVM).GetConstructor(new[] { typeof(RFDataParameterCollection) }).Invoke(new object[] { dataParameters }));
            View = (IRFView)Activator.CreateInstance(typeof(RV));
        }

        protected RFWorkspaceViewModel(IRFServiceContext context, IMessageBoxAlert messageBoxAlert)
            : this(context, (RFDataParameterCollection)null)
        {
        }

        public virtual string Name
        {
            get { return string.Empty; }
        }

        public virtual string Description
        {
            get { return string.Empty; }
        }

        public string CustomName { get; set; }

        public string CustomDescription { get; set; }

        public bool IsCustom { get; set; }

        public string LastErrorMessage { get; set; }

        /// <summary>Print scale in percent; 100 prints at full size.</summary>
        public int PrintingScalePercentage { get; set; } = 100;

        public bool HasScaling
        {
            get { return PrintingScalePercentage != 100; }
        }

        /// <summary>Switches the view to a printable mode; returns true when the mode changed.</summary>
        public Func<bool> TemporaryModeChange { get; set; }

        /// <summary>Restores the mode changed by TemporaryModeChange.</summary>
        public Action RevertModeChange { get; set; }

        public virtual IRFView View { get; set; }

        public IRFDataViewModel DataViewModel { get; set; }

        /// <summary>The workspace's print preview.</summary>
        public virtual IRFPrintView PrintView
        {
            get { return _printView ?? (_printView = new RFPrintView()); }
        }

        protected virtual RFViewSerializer Serializer
        {
            get { return null; }
        }

        /// <summary>
        /// Joins the view with this workspace and the data view model, as the host does; the data
        /// context is set anew, so the view binds again to the data view model's current rows.
        /// </summary>
        public virtual void Bind()
        {
            var view = View as RFViewBase;
            if (view != null)
            {
                view.WorkspaceViewModel = this;
                view.DataViewModel = DataViewModel;
                view.DataContext = null;
                view.DataContext = DataViewModel;
            }
        }

        /// <summary>Binds again, after the data view model has rebuilt its rows, and shows them in the preview.</summary>
        public virtual void Rebind()
        {
            Bind();
            ShowPreview();
        }

        public virtual void ShowPreview()
        {
        }

        public virtual void ShowPreview(ViewMode viewMode)
        {
        }

        public virtual void Shrink1Page()
        {
        }

        /// <summary>Sets the print scale and shows the preview again.</summary>
        public virtual void ScalePreviewPage(int percentage)
        {
            PrintingScalePercentage = percentage;
            ShowPreview();
        }

        /// <summary>Writes the view's XML, as the workspace's serializer makes it, to the stream.</summary>
        public virtual void Save(Stream streamName)
        {
            Serializer.SaveView((RFViewBase)View, streamName);
        }

        public virtual bool SaveAsXps(string fileName)
        {
            return false;
        }

        public virtual bool SaveAsXps(string fileName, bool autoOpen, bool convertToPDF = false)
        {
            return false;
        }

        public virtual bool SaveAsPDF(string fileName)
        {
            return false;
        }

        public virtual bool SaveAsPDF(string fileName, bool autoOpen)
        {
            return false;
        }

        public virtual void SaveAsCSV(string fileName)
        {
        }

        public virtual void SaveAsTSV(string fileName)
        {
        }

        public virtual bool SaveAsXLS(string fileName)
        {
            return false;
        }

        public virtual void SaveAsXLS()
        {
        }

        public virtual bool SendEmail()
        {
            return false;
        }

        public virtual bool SendEmail(SendToEmailType fileType)
        {
            return false;
        }

        public virtual void CleanObjects()
        {
        }
    }

    /// <summary>
    /// View model of the ribbon window that hosts a report workspace: the print commands, the
    /// design selection and the command service.
    /// </summary>
    public class RFRibbonWindowViewModel : INotifyPropertyChanged
    {
        private RFCommand _printCommand;

        /// <summary>
        /// Joins the workspace's view to the window as the host does: the view gets the window, the
        /// ribbon's command service and an (empty) selection, and the ribbon hears when it loads.
        /// </summary>
        public RFRibbonWindowViewModel(IRFApplicationWindow appWindow, IRFWorkspaceViewModel workspaceViewModel, bool isReadOnly)
        {
            ApplicationWindow = appWindow;
            WorkspaceViewModel = workspaceViewModel;
            IsReadOnly = isReadOnly;
            CommandService = new RFCommandService();

            var view = workspaceViewModel.View as Views.RFViewBase;
            if (view != null)
            {
                view.OwnerAppWindow = appWindow;
                view.CommandService = CommandService;
                view.SelectionService = new RFComponentSelectionService();
                view.Loaded += OnViewLoaded;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsReadOnly { get; private set; }

        public IRFApplicationWindow ApplicationWindow { get; private set; }

        public IRFWorkspaceViewModel WorkspaceViewModel { get; private set; }

        public IRFCommandService CommandService { get; set; }

        /// <summary>The print preview of the workspace.</summary>
        public IRFPrintView RFPrintView
        {
            get { return WorkspaceViewModel.PrintView; }
        }

        public System.Windows.Input.ICommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RFCommand(RFRibbonCommandName.Print, OnPrint_CommandExecuted, CanPrint_CommandExecute)); }
        }

        protected void RaisePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Shared handler of the ribbon commands that go to the view's command service; after row
        /// shading or the page-number format, the preview is shown again, as it is built with them.
        /// </summary>
        protected virtual void OnRFCommandExecuted(RFCommandParam commandParam)
        {
            CommandService.Execute(commandParam.CommandName, commandParam.Parameter);
            if (commandParam.CommandName == RFRibbonCommandName.ShowHideRowShading || commandParam.CommandName == RFRibbonCommandName.FormatPageNumbers)
            {
                WorkspaceViewModel.ShowPreview();
            }
        }

        protected virtual bool CanRFCommandExecute(RFCommandParam commandParam)
        {
            return CommandService.CanExecute(commandParam.CommandName);
        }

        protected virtual void OnPrint_CommandExecuted(RFCommandParam commandParam)
        {
        }

        protected virtual bool CanPrint_CommandExecute(RFCommandParam commandParam)
        {
            return false;
        }

        protected virtual void OnSelectionServiceSelectionChanged(object sender, EventArgs e)
        {
        }

        protected virtual void OnViewLoaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
