namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    using System;

    /// <summary>
    /// <see cref="GroupFooterTextCalcEventArgs"/> is raised when the text of group footer is calculating and ready for 
    /// dynamical updated.
    /// </summary>
    /// <param name="sender">Object on which event occurred.</param>
    /// <param name="e">Event data.</param>
    public delegate void GroupFooterTextCalcEventHandler(object sender, GroupFooterTextCalcEventArgs e);
}
