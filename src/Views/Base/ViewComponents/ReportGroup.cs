/*
 * Describes one grouping level of a report. It groups by a property like any
 * PropertyGroupDescription and adds header and footer layout, visibility and drilldown switches,
 * and page-separation settings. Footer items written as markup content land in FooterItems, which
 * creates the footer on first access. Handlers subscribed to PreSeparatePages are exposed one by
 * one through an internal sequence.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using VALNEVIK.Huxley.RF.API.Core.ViewModels.Core;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.Interfaces;
using VALNEVIK.Huxley.RF.Core.Presentation.Utils;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.Utilities;


namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	[ContentProperty("FooterItems")]
	public class ReportGroup : PropertyGroupDescription, ISeparatePages
	{
		/// <summary>
		/// Headers, footers and both drilldowns start switched on, and the group header is not
		/// repeated on separate pages unless asked.
		/// </summary>
		public ReportGroup()
		{
			HeaderContainer = new Grid();

			GroupHeaderVisiblity = Visibility.Visible;
			GroupFooterVisiblity = Visibility.Visible;
            IsHeaderDrilldownEnabled = true;
            IsFooterDrilldownEnabled = true;
			RepeatGroupHeaderOnSeparatePage = false;
		}
		public virtual Style HeaderStyle { get; set; }
		public Grid HeaderContainer { get; set; }
		public GroupHeader Header { get; set; }
		public GroupFooter Footer { get; set; }
		/// <summary>
		/// The footer's items, as a group definition lists them; a footer is created for them
		/// when the group has none.
		/// </summary>
		public ObservableCollection<FooterItem> FooterItems
		{
			// Creating the footer lazily lets markup add items even when no footer was declared;
			// the list returned is that footer's own Items.
			get { return (Footer ?? (Footer = new GroupFooter())).Items; }
		}
		internal int Level { get; set; }
		public Visibility GroupHeaderVisiblity { get; set; }
		public Visibility GroupFooterVisiblity { get; set; }
        public bool IsHeaderDrilldownEnabled { get; set; }
        public bool IsFooterDrilldownEnabled { get; set; }
		public string AltName { get; set; }
		public bool IsSeparatePagesEnabled { get; set; }
		public bool RepeatGroupHeaderOnSeparatePage { get; set; }

		public event PreSeparatePagesRoutedEventHandler PreSeparatePages;

		internal IEnumerable<PreSeparatePagesRoutedEventHandler> PreSeparatePagesRoutedEventHandlerList
		{
			get
			{
				// Gives null rather than an empty sequence when nothing is attached, so callers
				// must check for null.
				if (this.PreSeparatePages == null)
					return null;

				return this.PreSeparatePages
					.GetInvocationList()
					.Cast<PreSeparatePagesRoutedEventHandler>();
			}
		}
	}
	public class ReportGroupCollection : Collection<ReportGroup>
	{
		public ReportView Owner { get; private set; }

	}

}
