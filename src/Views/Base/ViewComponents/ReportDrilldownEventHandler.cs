namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    using VALNEVIK.Huxley.Report.API;
    using System;

    /// <summary>
    /// <see cref="ReportDrilldownEventArgs"/> is raised when a user clicks on a clickable value on column, e.g. Invoice Number column
    /// and invoice with the number displayed in this column needs to be displayed on the attached report workspace.
    /// </summary>
    /// <param name="sender">Object on which event occurred.</param>
    /// <param name="args">Event data.</param>
    public delegate void ReportDrilldownEventHandler(object sender, ReportDrilldownEventArgs args);
}
