using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;
using VALNEVIK.Huxley.RF.Reports;
using VALNEVIK.Huxley.RF.Reports.Serialization;

namespace ReportHost
{
    /// <summary>
    /// Opens the report whose workspace class is named on the command line, e.g.
    /// <c>ReportHost.exe BalanceSheetWorkspaceViewModel [saved-report.xml]</c>: the workspace view model is
    /// created with a service context (when its constructor takes one) and empty parameters, bound, given
    /// the saved custom report when one is named, and shown with the ribbon's filters and commands. As the
    /// host opens it, the report opens empty (its first run with no data); Refresh (the ribbon's
    /// RefreshReportsCommand) loads it with the parameters of its filters and date range.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var type = args.Length == 1 || args.Length == 2
                ? typeof(ReportsRibbonWindowViewModel).Assembly.GetTypes().FirstOrDefault(t => t.Name == args[0] && !t.IsAbstract && typeof(IReportWorkspaceViewModel).IsAssignableFrom(t))
                : null;
            if (type == null)
            {
                Console.Error.WriteLine("usage: ReportHost <report workspace view model class name> [saved custom report file]");
                return 2;
            }

            // The host's application resources, which report and filter views name. The report is
            // opened once the application runs, on the window's thread, as the host opens it: the
            // background loads report back to that thread.
            var application = new Application { ShutdownMode = ShutdownMode.OnMainWindowClose };
            application.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/Huxley.RF.Core.Presentation;component/HostResources.xaml") });
            application.Startup += (sender, e) => (application.MainWindow = OpenReport(type, args)).Show();
            return application.Run();
        }

        private static Window OpenReport(Type type, string[] args)
        {
            // Opened empty, as the host opens a report: Refresh runs it with its own parameters.
            var parameters = new RFDataParameterCollection { RunWithNoData = true };
            var workspace = (IReportWorkspaceViewModel)(type.GetConstructor(new[] { typeof(IRFServiceContext), typeof(RFDataParameterCollection) }) != null
                ? Activator.CreateInstance(type, new ServiceContext(), parameters)
                : Activator.CreateInstance(type, parameters));
            workspace.ReportType = default(ReportTypes); // the host gives the type from its list of reports
            workspace.CustomName = args.Length == 2 ? Path.GetFileNameWithoutExtension(args[1]) : workspace.Name;
            workspace.Bind();
            if (args.Length == 2)
            {
                using (var stream = File.OpenRead(args[1]))
                {
                    new ReportSerializer(workspace).LoadView((RFViewBase)workspace.View, stream);
                }
                workspace.Bind(); // the view binds again with the loaded columns
            }

            // The ribbon window in its plainest form: the report's filters and date range, a button for each command
            // (with the text box's text as its parameter: a scale, True/False, a page-number format
            // number), the report and its print preview.
            var window = new ReportWindow { Title = workspace.CustomName };
            var ribbonViewModel = new ReportsRibbonWindowViewModel(window, workspace, false);
            window.DataContext = ribbonViewModel;
            var ribbon = new WrapPanel();
            ribbon.Children.Add(new ContentControl { Content = workspace.DataViewModel.GetType().GetProperty("PrimaryFiltersRibbonView").GetValue(workspace.DataViewModel) });
            ribbon.Children.Add(new ContentControl { Content = workspace.DataViewModel.GetType().GetProperty("DateRangeFilterView").GetValue(workspace.DataViewModel) });
            var parameter = new TextBox { MinWidth = 60, Text = "100" };
            ribbon.Children.Add(parameter);
            foreach (var command in ribbonViewModel.GetType().GetProperties().Where(p => typeof(ICommand).IsAssignableFrom(p.PropertyType)))
            {
                var button = new Button { Content = command.Name };
                button.SetBinding(ButtonBase.CommandProperty, command.Name);
                button.SetBinding(ButtonBase.CommandParameterProperty, new Binding("Text") { Source = parameter });
                ribbon.Children.Add(button);
            }
            DockPanel.SetDock(ribbon, Dock.Top);
            window.Content = new DockPanel { Children = { ribbon, new UniformGrid { Columns = 2, Children = { (UIElement)workspace.View, (UIElement)workspace.PrintView } } } };
            workspace.ShowPreview();
            return window;
        }

        private sealed class ServiceContext : IRFServiceContext
        {
        }

        private sealed class ReportWindow : Window, IRFApplicationWindow
        {
            public void SetRibbonTitle(string title)
            {
                Title = title;
            }
        }
    }
}
