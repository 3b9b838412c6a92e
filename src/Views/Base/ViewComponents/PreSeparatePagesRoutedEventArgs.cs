using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    /// <summary>
    /// Raised on a group header before its group starts a new page; a handler sets ToCancel to keep
    /// the group on the current page.
    /// </summary>
    public class PreSeparatePagesRoutedEventArgs : RoutedEventArgs
    {
        public PreSeparatePagesRoutedEventArgs(RoutedEvent routedEvent, object source, object dataContext)
            : base(routedEvent, source)
        {
            DataContext = dataContext;
        }

        /// <summary>
        /// The data context of the group header, which is the group's key.
        /// </summary>
        public object DataContext { get; private set; }

        public bool ToCancel { get; set; }
    }

    public delegate void PreSeparatePagesRoutedEventHandler(object sender, PreSeparatePagesRoutedEventArgs e);

    /// <summary>
    /// A grouping level that can start each of its groups on a new page.
    /// </summary>
    public interface ISeparatePages
    {
        bool IsSeparatePagesEnabled { get; set; }

        bool RepeatGroupHeaderOnSeparatePage { get; set; }

        event PreSeparatePagesRoutedEventHandler PreSeparatePages;
    }
}
