/*
 * A text block used as a group-header cell. It exposes its Grid row, column and span as its own
 * properties. The first column it is given is kept as OriginalColumnIndex. On Loaded it finds its
 * ReportDataGrid and the ReportColumn whose DisplayIndex equals that original index. Type selects
 * one of three roles, and IsLeftMostCaption and IsStickToDataGridColumn read and write that same
 * value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Utilities;
using System.Linq;


namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	public class GroupHeaderItem : RFTextBlock
	{
		private ReportDataGrid _rptDataGrid;
		/// <summary>
		/// A value of -1 means no column has been recorded yet. OriginalColumnIndex keeps only the
		/// first value it receives.
		/// </summary>
		private int _originalColIndex = -1;
		private Types _type = Types.Default;

		public GroupHeaderItem()
		{
			Loaded += OnGroupHeaderItemLoaded;
            IsVisibleChanged += OnIsVisibleChanged;
		}

		/// <summary>
		/// Caches the grid once it is found. While the search returns null, each read searches
		/// again.
		/// </summary>
		private ReportDataGrid OwnerDataGrid
		{
			get
			{
				if (_rptDataGrid != null)
				{
					return _rptDataGrid;
				}
				return _rptDataGrid = this.GetSelfAndParentByType<ReportDataGrid>();
			}
		}

		private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
		    // Every time the item becomes visible, its margin is reset to 4 pixels on the left and
		    // right.
		    if (e.NewValue is bool && (bool) e.NewValue)
		    {
		        Margin = new Thickness(4, 0, 4, 0);
		    }
		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			// For a stick-to-column item, the column it had at initialization is captured unless
			// one is already set. The setter is private, so this is the only assignment in the
			// class.
			if (Type == Types.StickToDataGridColumn)
			{
				if (StickToDataGridColumnIndex == null)
				{
					StickToDataGridColumnIndex = ColumnIndex;
				}
			}
		}

		private void OnGroupHeaderItemLoaded(object sender, RoutedEventArgs e)
		{
			if (OwnerDataGrid != null && OwnerColumn == null)
			{
				// A column is matched on display index against the original column, not the
				// current one. Two columns with the same display index make SingleOrDefault throw.
				OwnerColumn = OwnerDataGrid.Columns.OfType<ReportColumn>().SingleOrDefault(c => c.DisplayIndex == _originalColIndex);
			}

			if (IsDrillDownEnabled)
			{
				SetValue(CursorProperty, Cursors.Hand);				
			}
		}
		
		public string DataProperty { get; set; }

		/// <summary>
		/// Setting this also offers the value to OriginalColumnIndex, which ignores it after the
		/// first time. For example, setting 3 and then 5 gives Grid.Column 5 and
		/// OriginalColumnIndex 3.
		/// </summary>
		public int ColumnIndex
		{
            get { return (int)GetValue(Grid.ColumnProperty); }
            set 
            { 
                SetValue(Grid.ColumnProperty, value);
                OriginalColumnIndex = value;
            }
		}

		public int OriginalColumnIndex
		{
			get
			{
				return _originalColIndex;
			}
			internal set
			{
				if (_originalColIndex == -1)
				{
					_originalColIndex = value;
				}
			}
		}

		public ReportColumn OwnerColumn { get; private set; }

		public int RowIndex
		{
            get { return (int)GetValue(Grid.RowProperty); }
            set { SetValue(Grid.RowProperty, value); }
		}

		public int ColumnSpan
		{
            get { return (int)GetValue(Grid.ColumnSpanProperty); }
            set { SetValue(Grid.ColumnSpanProperty, value); }
		}

		public int RowSpan
		{
            get { return (int)GetValue(Grid.RowSpanProperty); }
            set { SetValue(Grid.RowSpanProperty, value); }
		}

		public int? StickToDataGridColumnIndex { get; private set; }

		public Panel GetVisualParent()
		{
			return this.GetSelfAndParentByType<RFGrid>();
		}

		public bool IsLeftMostCaption
		{
			get { return Type == Types.LeftMostCaption; }
			// Assigning false resets Type to Default whatever role was set before. For example,
			// setting IsStickToDataGridColumn to true and then IsLeftMostCaption to false leaves
			// Default.
			set { Type = value ? Types.LeftMostCaption : Types.Default; }
		}

		public bool IsStickToDataGridColumn
		{
			get { return Type == Types.StickToDataGridColumn; }
			set { Type = value ? Types.StickToDataGridColumn : Types.Default; }
		}

		public Types Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public enum Types
		{
			Default,
			StickToDataGridColumn,
			LeftMostCaption
		}
	}
}
