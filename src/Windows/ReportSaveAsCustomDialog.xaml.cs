/*
 * Saves the current report workspace as a named custom report. The constructor makes sure the
 * local custom reports folder exists and binds a ReportSaveAsInfo as DataContext; the second
 * constructor fills it from the workspace view model. The Save command is enabled only while that
 * info is valid. When it runs, it looks for an existing custom report with the same name, asks
 * before overwriting, fixes the visible column widths, saves the workspace into a memory stream
 * and closes.
 */
namespace VALNEVIK.Huxley.RF.Reports.Windows
{
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Core.Services;
    using VALNEVIK.Huxley.RF.API.Reports.Services;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Base;
    using VALNEVIK.Huxley.RF.Core.Presentation.Services;
    using VALNEVIK.Huxley.RF.Core.Services;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    using VALNEVIK.Huxley.UI.Utilities;

    /// <summary>
    /// Interaction logic for ReportSaveAsCustomDialog.xaml
    /// </summary>
    public partial class ReportSaveAsCustomDialog : RFRibbonDialogWindow
    {
        private ReportSaveAsInfo SaveAsInfo { get; set; }

        /// <summary>
        /// Initializes a new instance of the ReportSaveAsCustomDialog class.
        /// </summary>
        public ReportSaveAsCustomDialog()
        {
            InitializeComponent();

            // Ensure the local directory exists
            string inHouseReportsDirectory = RFApplicationService.LocalMachineCustomReportsPath;
            // An empty path skips folder creation; DirectoryInfo.Create also creates any missing
            // parent folders.
            if (!string.IsNullOrEmpty(inHouseReportsDirectory))
            {
                var localDir = new DirectoryInfo(inHouseReportsDirectory);
                if (!localDir.Exists)
                {
                    localDir.Create();
                }
            }

            // The same instance is the DataContext, so edits made through the XAML bindings are
            // what btnSave_CanExecute and btnSave_Executed read.
            SaveAsInfo = new ReportSaveAsInfo();
            this.DataContext = SaveAsInfo;
        }

        /// <summary>
        /// Initializes a new instance of the ReportSaveAsCustomDialog class.
        /// </summary>
        /// <param name="reportWvm">An <see cref="IReportWorkspaceViewModel"/> instance</param>
        public ReportSaveAsCustomDialog(IReportWorkspaceViewModel reportWvm)
            : this()
        {
            // The view model is stored even when null, in which case btnSave_Executed does
            // nothing.
            ReportWorkspaceViewModel = reportWvm;
            if (reportWvm != null)
            {
                // Any of the characters / \ ' | ? * < > " becomes an underscore, so "Q1/Q2"
                // becomes "Q1_Q2". An empty result makes the ReportName setter show its error
                // message.
                this.SaveAsInfo.ReportName = ReportSaveAsInfo.GetValidReportName(reportWvm.CustomName);
                this.SaveAsInfo.ReportDescription = reportWvm.CustomDescription;

                if (reportWvm.ReportType != null)
                {
                    // The view model's value is cast to int, because SaveAsInfo.ReportType is an
                    // int?.
                    this.SaveAsInfo.ReportType = (int)reportWvm.ReportType;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private IReportWorkspaceViewModel ReportWorkspaceViewModel { get; set; }

        private void btnSave_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.SaveAsInfo != null)
            {
                // If SaveAsInfo is null, CanExecute stays at its default of false.
                e.CanExecute = this.SaveAsInfo.IsValid;
            }
        }

        /// <summary>
        /// Btns the save_ executed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnSave_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (ReportWorkspaceViewModel != null)
            {
                ICustomReport customReport = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetCustomReportByName(SaveAsInfo.ReportName);
                
                bool toBeSaved = true;

                // A non-null result means a custom report with this name already exists, so the
                // user must confirm before saving.
                if (customReport != null)
                {
                    //// overwrite
                    toBeSaved = MessageBox.Show("Do you want to overwrite the existing customised report?", "Save report", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                }

                if (toBeSaved)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The name and description are copied to the view model before Save, so
                        // the saved report carries them.
                        ReportWorkspaceViewModel.CustomName = this.SaveAsInfo.ReportName;
                        ReportWorkspaceViewModel.CustomDescription = this.SaveAsInfo.ReportDescription;

                        // Fix the width of the columns before saving.
                        var rv = ReportWorkspaceViewModel.View as Views.Base.ReportView;
                        if (rv != null && rv.Columns != null)
                        {
                            foreach (ReportColumn rc in rv.Columns.Where(c => c.Visibility == Visibility.Visible))
                            {
                                // Replaces auto or star widths with the current rendered size, so
                                // a star column shown at 120 pixels is saved as 120.
                                rc.Width = rc.ActualWidth;
                                rc.InvalidateProperty(FrameworkElement.WidthProperty);
                            }
                        }

                        // The stream is disposed when the using block ends, so the save must
                        // finish with it inside this call.
                        ReportWorkspaceViewModel.Save(ms);
                    }

                    // This is reached only after a save. If the user declines the overwrite, the
                    // dialog stays open so another name can be entered.
                    this.Close();
                }
            }
        }
    }
}
