namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    /// <summary>
    /// <see cref="PageGeneratingEventArgs"/> is raised when new page is generating.
    /// </summary>
    public delegate void PageGeneratingHandler(object sender, PageGeneratingEventArgs e);
}
