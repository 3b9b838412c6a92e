using System;
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// DataRangeChangedRoutedEventArgs
    /// </summary>
    public class DateRangeChangedRoutedEventArgs : RoutedEventArgs
    {
        ///<summary>
        /// Initializes a new instance of the <see cref="DateRangeChangedRoutedEventArgs" /> class.
        ///</summary>
        public DateRangeChangedRoutedEventArgs()
            : base()
        {
        }

        ///<summary>
        /// Initializes a new instance of the <see cref="DateRangeChangedRoutedEventArgs" /> class.
        ///</summary>
        ///<param name="routedEvent">The routed event identifier for this instance of the <see cref="T:System.Windows.RoutedEventArgs" /> class.</param>
        public DateRangeChangedRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        ///<summary>
        /// Initializes a new instance of the <see cref="DateRangeChangedRoutedEventArgs" /> class.
        ///</summary>
        ///<param name="routedEvent">The routed event identifier for this instance of the <see cref="RoutedEventArgs"/> class.</param>
        ///<param name="source">An alternate source that will be reported when the event is handled.</param>
        public DateRangeChangedRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        ///<summary>
        /// Initializes a new instance of the <see cref="DateRangeChangedRoutedEventArgs" /> class.
        ///</summary>
        ///<param name="routedEvent">The routed event identifier for this instance of the <see cref="RoutedEventArgs"/> class.</param>
        ///<param name="source">An alternate source that will be reported when the event is handled.</param>
        ///<param name="from">date from</param>
        ///<param name="to">date to</param>
        public DateRangeChangedRoutedEventArgs(RoutedEvent routedEvent, object source, DateTime? from, DateTime? to)
            : this(routedEvent, source)
        {
            // Either end may be null, meaning that end is unset.
            this.From = from;
            this.To = to;
        }

        ///<summary>
        ///Initializes a new instance of the <see cref="DateRangeChangedRoutedEventArgs" /> class.
        ///</summary>
        ///<param name="from">date from</param>
        ///<param name="to">date to</param>
        public DateRangeChangedRoutedEventArgs(DateTime? from, DateTime? to)
            : this(null, null, from, to)
        {
        }

        ///<summary>
        /// Initializes a new instance of the <see cref="DateRangeChangedRoutedEventArgs" /> class.
        ///</summary>
        ///<param name="routedEvent">The routed event identifier for this instance of the <see cref="RoutedEventArgs"/> class.</param>
        ///<param name="to">date to</param>
        public DateRangeChangedRoutedEventArgs(RoutedEvent routedEvent, DateTime to)
            : this(routedEvent, null, null, to)
        {
        }

        /// <summary>
        /// Gets the start date of the range.
        /// </summary>
        public DateTime? From
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the end date of the range.
        /// </summary>
        public DateTime? To
        {
            get;
            private set;
        }
    }
}
