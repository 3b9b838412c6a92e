/*
 * Builds, in code, a style for GroupItem whose template stacks three areas vertically: a header
 * grid, a grid holding the items presenter, and a grid wrapping a footer content control. The
 * three element factories are exposed so that a caller can append header and footer content to
 * them after construction, before the template is instantiated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using System.Windows.Input;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	public class ReportGroupContainerStyle : Style
	{
		GridView reportGridView;
		/// <summary>
		/// Only this constructor builds the template; the two type-based constructors produce a
		/// style with no setters.
		/// </summary>
		public ReportGroupContainerStyle(ListView reportDataListView)
			: base(typeof(GroupItem))
		{
			// Null when the list view uses a view other than a GridView.
			reportGridView = reportDataListView.View as GridView;
			CreateStyle();
		}

		public ReportGroupContainerStyle(Type targetType) : base(targetType) { }
		public ReportGroupContainerStyle(Type targetType, Style basedOn) : base(targetType, basedOn) { }

		private void CreateStyle()
		{	

			Setter groupItemTemplateSetter = new Setter();
			groupItemTemplateSetter.Property = GroupItem.TemplateProperty;

			
			ControlTemplate groupItemTemplate = new ControlTemplate(typeof(GroupItem));
			FrameworkElementFactory stackDp = new FrameworkElementFactory(typeof(StackPanel));

			HeaderContainerFactory = new FrameworkElementFactory(typeof(RFGrid));
			HeaderContainerFactory.SetValue(RFGrid.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);

			FrameworkElementFactory itemsPresenterFactory = new FrameworkElementFactory(typeof(ItemsPresenter));
			ItemsContainerFactory = new FrameworkElementFactory(typeof(RFGrid));
			ItemsContainerFactory.SetValue(RFGrid.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);

			// The stack takes its background from the GroupItem it templates, so a Background set
			// on the group item colours the whole group.
			stackDp.SetValue(StackPanel.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));

			ItemsContainerFactory.AppendChild(itemsPresenterFactory);


			FrameworkElementFactory gridFactory = new FrameworkElementFactory(typeof(RFGrid));
			gridFactory.SetValue(RFGrid.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
			// The footer host is a ContentControl, so the single child appended to it later
			// becomes its Content.
			FooterContainerFactory = new FrameworkElementFactory(typeof(ContentControl));
			FooterContainerFactory.SetValue(RFGrid.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
			gridFactory.AppendChild(FooterContainerFactory);

			// Order matters: header, then items, then footer. Code that finds the items grid as
			// the stack's second child depends on this order.
			stackDp.AppendChild(HeaderContainerFactory);
			stackDp.AppendChild(ItemsContainerFactory);
			stackDp.AppendChild(gridFactory);

			groupItemTemplate.VisualTree = stackDp;
			groupItemTemplateSetter.Value = groupItemTemplate;
			
			this.Setters.Add(groupItemTemplateSetter);
		}

		void MouseButtonDownHandler(object sender, MouseButtonEventArgs e)
		{ }

		public FrameworkElementFactory HeaderContainerFactory { get; private set; }
		public FrameworkElementFactory ItemsContainerFactory { get; private set; }
		public FrameworkElementFactory FooterContainerFactory { get; private set; }

	}
}
