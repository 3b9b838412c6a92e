/*
 * Configures the group style for one grouping level of a report list view. It takes a
 * ReportGroupContainerStyle based on a shared style resource, adds a header content control styled
 * by the given header style, and adds a bordered footer row that reuses the list's grid columns.
 * When the footer control loads, OnFooterStyleApplied fills that row with a one-row DataTable
 * whose columns are the footer fields' DataProperty names, holding static text or a
 * currency-formatted group sum. Sums walk the CollectionViewGroup tree down to its leaf items.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Core.Presentation.Utils;
using System.Data;
using System.Windows.Data;
using System.Windows.Media;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	public class ReportGroupStyle : GroupStyle
	{
		GridView reportGridView;
		ListView LV;

		public ReportGroupStyle()
		{
		}

		GroupFooter Footer { get; set;}
		ReportGroupContainerStyle ReportContainerStyle { get; set; }

		public ReportGroupStyle(int groupLevel, ListView mainListView, Style headerStyle, GroupFooter footer)
		{
			LV = mainListView;
			Footer = footer;
			LV.DataContextChanged += new DependencyPropertyChangedEventHandler(LV_DataContextChanged);
			GroupLevel = groupLevel;
			reportGridView = mainListView.View as GridView;
			

			Style reportContainerStyle = StyleHelper.Instance.GetStyle("ReportGroupContainerStyle");
			ReportContainerStyle = new ReportGroupContainerStyle(mainListView);

			ReportContainerStyle.BasedOn = reportContainerStyle;
			ContainerStyle = ReportContainerStyle;

			

			if (headerStyle != null)
			{
				// The header style is layered on the shared level-one header style, which takes
				// the header style's target type only while it is unsealed, because a sealed style
				// cannot be changed.
				Style headerContainerStyle = StyleHelper.Instance.GetStyle("GroupHeaderL1");

				if (!headerContainerStyle.IsSealed)
				{
					headerContainerStyle.TargetType = headerStyle.TargetType;
				}	

				headerStyle.BasedOn = headerContainerStyle;
				

				FrameworkElementFactory factory = new FrameworkElementFactory(typeof(ContentControl));
				
				factory.SetValue(ContentControl.StyleProperty, headerStyle);
				ReportContainerStyle.HeaderContainerFactory.AppendChild(factory);
			}

			if (footer != null)
			{

				FrameworkElementFactory borderFactory = new FrameworkElementFactory(typeof(Border));
				// Draws only top and bottom rules, one unit thick.
				borderFactory.SetValue(Border.BorderThicknessProperty, new Thickness(0, 1, 0, 1));
				borderFactory.SetValue(Border.BorderBrushProperty, Brushes.Gray);
				
				borderFactory.AppendChild(GetFooterTemplate());

				ReportContainerStyle.FooterContainerFactory.AppendChild(borderFactory);

				// Passing true makes the handler run even for Loaded events already marked
				// handled.
				ReportContainerStyle.FooterContainerFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnFooterStyleApplied), true);
			}
		}

		void LV_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			
		}

		public int GroupLevel { get; private set; }
		public DataTemplate FooterTemplate { get; set; }

		private void ApplyHeaderTemplate()
		{
		}

		private void ApplyContainerStyle()
		{
		}

		private FrameworkElementFactory GetFooterTemplate()
		{			
			FrameworkElementFactory grvrpFactory = new FrameworkElementFactory(typeof(GridViewRowPresenter));
			// Shares the list's GridView columns so footer cells line up with the data columns;
			// the list must use a GridView, since reportGridView is dereferenced here.
			grvrpFactory.SetValue(GridViewRowPresenter.ColumnsProperty, reportGridView.Columns);
			grvrpFactory.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 0, 0, 0));
			return grvrpFactory;
		}

		private void OnFooterStyleApplied(object sender, RoutedEventArgs e)
		{
			try
			{
				var contentControl = e.Source as ContentControl;

				// The footer content control holds the Border appended in the constructor, and the
				// Border's child is the row presenter.
				var grvrp = ((contentControl.Content as Border).Child as GridViewRowPresenter);

				DataTable dt = new DataTable();

				foreach (var def in Footer.Fields)
				{
					dt.Columns.Add(new DataColumn(def.DataProperty));
				}
				DataRow dr = dt.NewRow();
				// Climbs from the footer control to the template's stack panel and takes its
				// second child, the items grid, by position.
				var itemsContainerGrid = ((((contentControl.Parent as Panel).Parent as Panel).Children[1] as Grid));
				foreach (var def in Footer.Fields)
				{
					if (def is StaticText)
					{
						dr[def.DataProperty] = (def as StaticText).Text;
					}
					else if (def is Sum)
					{
						// Sums are formatted as currency under the current culture; for example,
						// 1234.5 becomes "$1,234.50" under en-US.
						dr[def.DataProperty] = GetGroupSum(itemsContainerGrid, (def as Sum).DataProperty).ToString("c");
					}
				}
				dt.Rows.Add(dr);
				grvrp.Content = dt;
			}
			catch (RFException ex)
			{
				RFLogger.LogError(ex);
			}
		}

		double GetGroupSum(Grid itemsContainerGrid, string calcDataProp)
		{
			// The items presenter's DataContext is the group this container displays.
			CollectionViewGroup grp = (itemsContainerGrid.Children[0] as ItemsPresenter).DataContext as CollectionViewGroup;
			return GetSum(grp, calcDataProp);
		}

		double GetSum(CollectionViewGroup grp, string calcprop)
		{
			try
			{
				double sum, tsum;
				// Leaf groups add up the named property of each item, and a missing, null or
				// unparseable value counts as zero. For example, items holding 2, "x" and 3.5 give
				// 5.5.
				if (grp.IsBottomLevel == true)
				{
					sum = 0;
					foreach (var item in grp.Items)
					{
						var prop = TypeDescriptor.GetProperties(item)[calcprop];
						var val = prop == null ? null : prop.GetValue(item);
						tsum = 0;
						double.TryParse(val == null ? null : val.ToString(), out tsum);
						sum += tsum;
					}
					return sum;
				}
				else
				{
					// Higher groups add their subgroups' sums recursively, so a footer total
					// covers every leaf item under the group.
					double sum1 = 0;
					foreach (var item in grp.Items)
					{
						sum1 += GetSum(item as CollectionViewGroup, calcprop);
					}
					return sum1;
				}
			}
			catch (RFException ex)
			{
				RFLogger.LogError(ex);
				return 0;
			}
		}




		protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
		}
	}
}
