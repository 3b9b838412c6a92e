/*
 * Flattens a rendered WPF report view into a flat list of MatrixCell objects, one per visible
 * piece of text, so the report can be laid out as a grid elsewhere. Dissect fills Cells in a fixed
 * order: page header text, column headers, then each page item in sequence (data rows, group
 * headers, group footers), then page footer text. Body cells get a running row index from
 * _rowIndex, and header and footer text gets absolute positions instead. All text is read from the
 * live visual tree, so the view must already be laid out when Dissect runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Components;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Documents.Export
{
	public class DataGridDissector
	{
		/// <summary>
		/// Page items supplied at construction; they are walked in their given order on every
		/// Dissect call, and that order sets the row numbering.
		/// </summary>
		private readonly IEnumerable<PageItem> _reportDataItems;
		private ReportView _reportView;
		/// <summary>
		/// Column header presenter found in the visual tree on the last Dissect call; it is only
		/// set when headers are visible.
		/// </summary>
		private DataGridColumnHeadersPresenter _columnHeaders;
		/// <summary>
		/// Row counter shared by the data, group header and group footer handlers; each handler
		/// increments it before writing a row, so -1 makes the first body row 0.
		/// </summary>
		int _rowIndex = -1;
		/// <summary>
		/// Reused between calls: a second Dissect clears the same list instance, so any caller
		/// holding the reference sees it emptied and refilled.
		/// </summary>
		public List<MatrixCell> Cells { get; private set; }

		public DataGridDissector(IEnumerable<PageItem> reportDataItems)
		{
			_reportDataItems = reportDataItems;
		}

		public void Dissect(ReportView reportView)
		{
			if (Cells == null)
			{
				Cells = new List<MatrixCell>();
			}
			else
			{
				Cells.Clear();                
			}

			this._reportView = reportView;

			// ProcessPageHeader must run before ProcessPageFooter because it resets the static
			// _zeroPoint that both use.
			ProcessPageHeader();
			ProcessColumnHeaders();

			_rowIndex = -1;
			foreach (PageItem item in _reportDataItems)
			{
				if (item is PageDataItem)
				{
					ProcessPageDataItem(item as PageDataItem);
				}
				else if (item is PageGroupHeaderItem)
				{
					ProcessPageGroupHeader(item as PageGroupHeaderItem);
				}
				else if (item is PageGroupFooterItem)
				{
					ProcessPageGroupFooter(item as PageGroupFooterItem);
				}
			}

			ProcessPageFooter();
		}

		private void ProcessColumnHeaders()
		{
			// Hidden columns are recorded first, even when headers are hidden, so the consumer
			// knows which display indexes to skip.
			foreach (DataGridColumn column in _reportView.Columns.Where(i => i.Visibility != Visibility.Visible))
			{
				MatrixCell cell = new MatrixCell()
				{
					ContentType = ContentTypes.InvisibleColumnHeader,
					ColumnIndex = column.DisplayIndex
				};
				Cells.Add(cell);
			}

			// With no header row there are no header elements to read, so only the hidden-column
			// markers above are kept.
			if (_reportView.ReportDataListView.HeadersVisibility == DataGridHeadersVisibility.None)
			{
				return;
			}

			_columnHeaders = _reportView.ReportDataListView.GetChildByType<DataGridColumnHeadersPresenter>(true);
			// Header cells are found by searching the presenter's ItemsPresenter, which gives the
			// header controls in visual-tree order.
			List<DataGridColumnHeader> columnHeaders = _columnHeaders.GetChildByType<System.Windows.Controls.ItemsPresenter>(true).GetChildsByType<DataGridColumnHeader>(true);

			foreach (DataGridColumnHeader columnHeader in columnHeaders)
			{
				if (columnHeader.Visibility != Visibility.Visible)
				{
					continue;
				}

				string content = columnHeader.Content == null ? null : columnHeader.Content.ToString();

				MatrixCell cell = new MatrixCell()
				{
					ContentType = ContentTypes.ColumnHeader,
					Content = content,
					ColumnIndex = columnHeader.DisplayIndex,
					Font = new FontInfo(columnHeader),
					Width = columnHeader.GetUIUsableSize().Width,
					IsP13Column = columnHeader.Column is ReportP13Column
				};
				Cells.Add(cell);
			}
		}

		private void ProcessPageDataItem(PageDataItem pageDataItem)
		{
			if (pageDataItem == null || pageDataItem.DataContainer == null || pageDataItem.DataContainer.Visibility != Visibility.Visible)
			{
				return;
			}

			// Only visible data containers take a row, so hidden rows leave no gap in the
			// numbering.
			_rowIndex++;

			// Format cells of DATA TEXT BLOCK 
			List<DataTextBlock> uiObjects = pageDataItem.DataContainer.GetChildsByType<DataTextBlock>(true);
			foreach (DataTextBlock uiObject in uiObjects)
			{
				MatrixCell cell = Convert(uiObject, _rowIndex, uiObject.Column, ContentTypes.Detail);

				if (uiObject.Column != null)
				{
					// This replaces the DataProperty set from a TextBlockEx in Convert with the
					// column's binding path.
					cell.DataProperty = uiObject.Column.BindingPathName;
				}
				Cells.Add(cell);
			}

		}

		private void ProcessPageGroupHeader(PageGroupHeaderItem groupHeaderItem)
		{
			if (groupHeaderItem == null || groupHeaderItem.HeaderContainer == null || groupHeaderItem.HeaderContainer.Visibility != Visibility.Visible)
			{
				return;
			}

			FrameworkElement headerContainer = groupHeaderItem.HeaderContainer;
			var isControlTemplate = groupHeaderItem.HasControlTemplate;
			var headerGrid = headerContainer.GetChildByType<Grid>(true);
			// With a control template, the index moves on before each grid row is written, so the
			// header rows start directly below the previous item.
			if (isControlTemplate && headerGrid != null)
			{

				// The dictionary order is not guaranteed, so grid rows are sorted by row number so
				// output rows follow the visual top-to-bottom order.
				foreach (KeyValuePair<int, List<TextBlock>> kvp in GetTextBlocksFromGrid(headerGrid).OrderBy(c => c.Key))
				{
					_rowIndex++;

					foreach (TextBlock textBlock in kvp.Value)
					{
						// In a template, only text blocks that land on a column with real width
						// are kept; the check may also move the block's start column and shrink
						// its span.
						if (ProcessGroupHeaderItem(textBlock))
						{
							var cell = new GroupHeaderMatrixCell(textBlock)
							{
								RowIndex = _rowIndex,
								FromControlTemplate = true,
								GroupLevel = groupHeaderItem.ReportGroupIndex,
								GroupPropertyName = groupHeaderItem.GroupByPropertyName
							};
							Cells.Add(cell);
						}
					}
				}
			}
			else if (headerGrid != null)
			{
				// Without a template every text block in the grid is taken unfiltered, one output
				// row per grid row; blocks whose text is a single tab are dropped.
				foreach (KeyValuePair<int, List<TextBlock>> kvp in GetTextBlocksFromGrid(headerGrid).OrderBy(c => c.Key))
				{
					_rowIndex++;

					foreach (TextBlock textBlock in kvp.Value)
					{
						var cell = new GroupHeaderMatrixCell(textBlock)
						{
							RowIndex = _rowIndex,
							GroupLevel = groupHeaderItem.ReportGroupIndex,
							GroupPropertyName = groupHeaderItem.GroupByPropertyName,
							FromControlTemplate = false
						};
						if (cell.Content != "\t")
							Cells.Add(cell);
					}
				}

			}
			else
			{
				// Without a grid, all text in the header goes onto a single output row.
				List<TextBlock> uiObjects = headerContainer.GetChildsByType<TextBlock>(true);
				if (uiObjects != null && uiObjects.Count > 0)
				{
					_rowIndex++;

					foreach (TextBlock uiObj in uiObjects)
					{
						var isRFTextBlock = uiObj as RFTextBlock;
						var cell = new GroupHeaderMatrixCell(uiObj)
						{
							RowIndex = _rowIndex,
							FromControlTemplate = isControlTemplate,
							GroupLevel = groupHeaderItem.ReportGroupIndex,
							GroupPropertyName = groupHeaderItem.GroupByPropertyName,
							ColumnIndex = isRFTextBlock != null ? isRFTextBlock.ExcelColumnIndex : 0
						};
						if (cell.Content != "\t")
							Cells.Add(cell);
					}

				}
			}
		}

		private void ProcessPageGroupFooter(PageGroupFooterItem groupFooterItem)
		{
			if (groupFooterItem == null || groupFooterItem.FooterContainer == null || groupFooterItem.FooterContainer.Visibility != Visibility.Visible)
			{
				return;
			}

			FrameworkElement footerContainer = groupFooterItem.FooterContainer;
			var isControlTemplate = groupFooterItem.HasControlTemplate;

			// The footer always takes at least one row. In the template branch the index also
			// moves on after each grid row. For example, with _rowIndex at 5 and two grid rows,
			// cells go to rows 6 and 7 and the counter ends at 8, so the next item starts at 9.
			_rowIndex++;

			var footerGrid = footerContainer.GetChildByType<Grid>(true);

			if (isControlTemplate && footerGrid != null)
			{
				foreach (KeyValuePair<int, List<TextBlock>> kvp in GetTextBlocksFromGrid(footerGrid).OrderBy(c => c.Key))
				{

					foreach (TextBlock textBlock in kvp.Value)
					{
						if (ProcessGroupFooterItem(textBlock))
						{
							var cell = new GroupFooterMatrixCell(textBlock)
							{
								RowIndex = _rowIndex,
								FromControlTemplate = true,
								GroupLevel = groupFooterItem.ReportGroupIndex,
								GroupPropertyName = groupFooterItem.GroupByPropertyName
							};


							Cells.Add(cell);
						}
					}
					_rowIndex++;
				}
			}
			else
			{
				// The plain branch places every kept footer block on the single row reserved
				// above.
				List<TextBlock> uiObjects = footerContainer.GetChildsByType<TextBlock>(true);
				foreach (TextBlock uiObj in uiObjects)
				{
					if (ProcessGroupFooterItem(uiObj))
					{
						var cell = new GroupFooterMatrixCell(uiObj)
						{
							RowIndex = _rowIndex,
							FromControlTemplate = isControlTemplate,
							GroupLevel = groupFooterItem.ReportGroupIndex,
							GroupPropertyName = groupFooterItem.GroupByPropertyName
						};

						Cells.Add(cell);
					}
				}
			}
		}

		/// <summary>
		/// Decides whether a header text block should be exported and, for a GroupHeaderItem that
		/// spans columns, moves its start to the first column with width. Example: column 2 with
		/// span 3, where column 2 has zero width and column 3 has width. At i=2 nothing is visible.
		/// At i=3 ColumnIndex becomes 3 and span becomes 3-(3-2)=2, and the method returns true. If
		/// no spanned column has width, it returns false.
		/// </summary>
		private static bool ProcessGroupHeaderItem(TextBlock uiObj)
		{
			if (uiObj.Visibility != Visibility.Visible || uiObj.ActualWidth <= 0)
			{
				return false;
			}

			var isColumnVisible = false;
			var parentObject = VisualTreeHelper.GetParent(uiObj);
			if (parentObject != null && parentObject is Grid)
			{
				var parentGrid = parentObject as Grid;
				var columnIndex = Grid.GetColumn(uiObj);
				var groupHeaderMemberItem = uiObj as GroupHeaderItem;

				if (groupHeaderMemberItem != null && groupHeaderMemberItem.ColumnSpan > 1)
				{
					for (int i = columnIndex; i <= columnIndex + groupHeaderMemberItem.ColumnSpan - 1; i++)
					{
						// Indexes beyond the grid's column definitions are skipped, and
						// isColumnVisible keeps its value from the previous step.
						if (parentGrid.ColumnDefinitions.Count - 1 >= i)
						{
							isColumnVisible = parentGrid.ColumnDefinitions[i].ActualWidth > 0;
						}
						if (i > columnIndex && isColumnVisible)
						{
							groupHeaderMemberItem.ColumnIndex = i;
							groupHeaderMemberItem.ColumnSpan = groupHeaderMemberItem.ColumnSpan - (i - columnIndex);
						}
						if (isColumnVisible) break;
					}
					return isColumnVisible;
				}
				else
				{
					if (parentGrid.ColumnDefinitions.Count - 1 >= columnIndex)
					{
						return parentGrid.ColumnDefinitions[columnIndex].ActualWidth > 0;
					}
				}
			}

			// Blocks not placed directly in a Grid, or placed in a column the grid does not
			// define, are kept.
			return true;
		}

		/// <summary>
		/// Same visibility and span trimming as ProcessGroupHeaderItem, but for FooterItem blocks.
		/// It also has one extra case: if the first spanned column is visible and is not column 0,
		/// the span drops by one. For example, column 1 with span 3 and width becomes span 2.
		/// </summary>
		private static bool ProcessGroupFooterItem(TextBlock uiObj)
		{
			if (uiObj.Visibility != Visibility.Visible || uiObj.ActualWidth <= 0)
			{
				return false;
			}

			var isColumnVisible = false;
			var parentObject = VisualTreeHelper.GetParent(uiObj);
			if (parentObject != null && parentObject is Grid)
			{
				var parentGrid = parentObject as Grid;
				var columnIndex = Grid.GetColumn(uiObj);
				var footerItem = uiObj as FooterItem;
				if (footerItem != null && footerItem.ColumnSpan > 1)
				{
					for (int i = columnIndex; i <= columnIndex + footerItem.ColumnSpan - 1; i++)
					{
						if (parentGrid.ColumnDefinitions.Count - 1 >= i)
						{
							isColumnVisible = parentGrid.ColumnDefinitions[i].ActualWidth > 0;
						}
						if (i > columnIndex && isColumnVisible)
						{
							footerItem.ColumnIndex = i;
							footerItem.ColumnSpan = footerItem.ColumnSpan - (i - columnIndex);
						}
						else if (i == columnIndex && (i > 0) && isColumnVisible)
						{
							footerItem.ColumnSpan = footerItem.ColumnSpan - 1;
						}
						if (isColumnVisible) break;
					}
					return isColumnVisible;
				}
				else
				{
					if (parentGrid.ColumnDefinitions.Count - 1 >= columnIndex)
					{
						return parentGrid.ColumnDefinitions[columnIndex].ActualWidth > 0;
					}
				}
			}

			return true;
		}

		private void ProcessPageHeader()
		{
			// The origin (0,0) handed to TranslatePoint, so each header or footer block reports
			// the position of its own top-left corner.
			_zeroPoint = new Point();
			List<TextBlock> uiObjects = _reportView.HeaderAreaContainer.GetChildsByType<TextBlock>(true);
			foreach (TextBlock uiObject in uiObjects)
			{
				// If the item is not visible, or is not a child of RFViewPartBase (meaning that it does not belong to a view part), then ignore it.
				if (uiObject.Visibility != Visibility.Visible || uiObject.Parent == null || !(uiObject.Parent is RFViewPartBase))
				{
					continue;
				}

				// Calculate the relative position of the TextBlock against top left corner of the report
				RFTextBlockTypes type = RFTextBlockTypes.Unknown;
				var control = uiObject as IRFControl;
				if (control != null)
				{
					// Known control ids are tagged so the consumer can tell company, address,
					// title and date range apart. Any other id stays Unknown.
					switch (control.RFControlId)
					{
						case "CompanyNameField":
							type = RFTextBlockTypes.CompanyName;
							break;
						case "CompanyAddressField":
							type = RFTextBlockTypes.Address;
							break;
						case "ReportTitleField":
							type = RFTextBlockTypes.Title;
							break;
						case "ReportDateRangeField":
							type = RFTextBlockTypes.DateRange;
							break;
						default:
							break;
					}
				}

				// A null target translates the point out of the element's own coordinates into
				// those of the root of its visual tree.
				Point position = uiObject.TranslatePoint(_zeroPoint, null);

				double left = position.X;
				double top = position.Y;

				MatrixCell cell = new MatrixCell()
				{
					ContentType = ContentTypes.PageHeader,
					HeaderType = type,
					Content = uiObject.Text,
					Left = left,
					Top = top
				};
				Cells.Add(cell);
			}
		}

		private void ProcessPageFooter()
		{
			List<TextBlock> uiObjects = _reportView.FooterAreaContainer.GetChildsByType<TextBlock>(true);
			foreach (TextBlock uiObject in uiObjects)
			{
				if (uiObject.Visibility != Visibility.Visible || uiObject.Parent == null || !(uiObject.Parent is RFViewPartBase))
				{
					continue;
				}

				// Calculate the relative position of the TextBlock against top left corner of the report
				RFTextBlockTypes type = RFTextBlockTypes.Unknown;

				var control = uiObject as IRFControl;
				// Only the page number field gets a specific type; all other footer text stays
				// Unknown.
				if (control != null && control.RFControlId == "PageNumberField")
				{
					type = RFTextBlockTypes.PageNumber;
				}

				Point position = uiObject.TranslatePoint(_zeroPoint, null);

				double left = position.X;
				double top = position.Y;

				MatrixCell cell = new MatrixCell()
				{
					ContentType = ContentTypes.PageFooter,
					HeaderType = type,
					Content = uiObject.Text,
					Left = left,
					Top = top
				};
				Cells.Add(cell);
			}
		}


		/// <summary>
		/// Groups text blocks by the Grid.Row of the grid's direct child that holds them. A nested
		/// text block takes the row of its top-level child, not any row inside a nested grid. For
		/// example, a StackPanel at row 1 holding two TextBlocks adds both under key 1. Rows with
		/// no text get no key.
		/// </summary>
		private static Dictionary<int, List<TextBlock>> GetTextBlocksFromGrid(Grid grid)
		{
			// Key-> row index, value -> textblock
			Dictionary<int, List<TextBlock>> keyValuePair = new Dictionary<int, List<TextBlock>>();


			// Loop through layout grid children
			foreach (UIElement child in grid.Children)
			{
				int rowIndex = Grid.GetRow(child);
				if (child is TextBlock)
				{
					
					if (!keyValuePair.ContainsKey(rowIndex))
					{
						keyValuePair.Add(rowIndex, new List<TextBlock>());
					}
					keyValuePair[rowIndex].Add((child as TextBlock));
				}
				else
				{

					var textBlocks = child.GetChildsByType<TextBlock>(true);
					if (textBlocks != null && textBlocks.Count > 0)
					{
						foreach (var textBlock in textBlocks)
						{
							if (!keyValuePair.ContainsKey(rowIndex))
							{
								keyValuePair.Add(rowIndex, new List<TextBlock>());
							}
							keyValuePair[rowIndex].Add(textBlock);
						}
					}
				}
			}

			return keyValuePair;
		}

		/// <summary>
		/// Static and shared by all instances; it is reset to (0,0) on each page header pass.
		/// </summary>
		private static Point _zeroPoint;

		/// <summary>
		/// Builds a detail cell for a text block, placed by the column's display index rather than
		/// its position in the grid. It returns null when there is no report column.
		/// </summary>
		private static MatrixCell Convert(TextBlock uiObject, int rowIndex, ReportColumn column, ContentTypes contentType)
		{
			if (column == null)
			{
				return null;
			}

			int? columnSpan = null;

			int? columnIndex = column.DisplayIndex;
			// The span is read from the Grid.ColumnSpan attached property and is kept only if it
			// is an int.
			var columnSpanProperty = uiObject.GetValue(Grid.ColumnSpanProperty);
			if (columnSpanProperty != null && columnSpanProperty is int?)
			{
				columnSpan = columnSpanProperty as int?;
			}

			string dataProperty = string.Empty;
			if (uiObject is TextBlockEx)
			{
				dataProperty = (uiObject as TextBlockEx).DataProperty;
			}

			TextAlignment textAlignment = uiObject.TextAlignment;
			// TextAlignment value 0 is Left and is treated here as not set, so the block's
			// horizontal alignment is tried next, then the column's content alignment.
			if ((int)textAlignment == 0)
				textAlignment = uiObject.HorizontalAlignment.ToTextAlignment();
			if ((int)textAlignment == 0)
				textAlignment = column.ContentAlignment.ToTextAlignment();

			MatrixCell cell = new MatrixCell()
			{
				RowIndex = rowIndex,
				ColumnIndex = columnIndex,
				ColumnSpan = columnSpan,
				Content = uiObject.Text,
				ContentType = contentType,
				DataProperty = dataProperty,
				TxtAlign = textAlignment,
				Visible = uiObject.Visibility == Visibility.Visible,
				IsP13Column = column is ReportP13Column
			};

			// The type is only taken from the column when the cell did not already set one.
			if (cell.DataType == DataTypes.Unknown)
			{
				cell.DataType = GetDataTypeFromReportColumn(column);
			}

			return cell;
		}

		private static DataTypes GetDataTypeFromReportColumn(ReportColumn reportColumn)
		{
			// We only set Currency, DateTime and Percentage DataTypes.
			DataTypes dataType = DataTypes.Unknown;

			switch (reportColumn.ColumnType)
			{
				case ReportColumnType.Currency:
					dataType = DataTypes.Currency;
					break;
				case ReportColumnType.DateTime:
					dataType = DataTypes.DateTime;
					break;
				case ReportColumnType.Percent:
					dataType = DataTypes.Percentage;
					break;
				default:
					break;
			}

			return dataType;
		}
	}
}
