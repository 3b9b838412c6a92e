using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Windows;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports;

namespace ReportHost
{
    /// <summary>
    /// Opens the report whose workspace class is named on the command line, e.g.
    /// <c>ReportHost.exe BalanceSheetWorkspaceViewModel</c>: the workspace view model is created with a
    /// service context and empty parameters, handed to the report window's ribbon view model, and shown.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var type = args.Length == 1
                ? typeof(ReportsRibbonWindowViewModel).Assembly.GetTypes().FirstOrDefault(t => t.Name == args[0] && !t.IsAbstract && typeof(IReportWorkspaceViewModel).IsAssignableFrom(t))
                : null;
            if (type == null)
            {
                Console.Error.WriteLine("usage: ReportHost <report workspace view model class name>");
                return 2;
            }

            var workspace = (IReportWorkspaceViewModel)Activator.CreateInstance(type, new ServiceContext(), new RFDataParameterCollection());
            workspace.Bind();
            var window = new ReportWindow { Title = workspace.Name, Content = workspace.View };
            window.DataContext = new ReportsRibbonWindowViewModel(window, workspace, false);
            return new Application().Run(window);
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
