/*
 * A TextBlock for report group areas that takes its text and visibility from the report's data and
 * column settings. On initialisation it finds the enclosing ReportView and applies the view's
 * cursor style. On first load it matches DataProperty against the view's columns, and
 * CustomProcess then sets visibility from that column or from DefaultVisibility. Without a label
 * or text binding, it also shows the named property of the first leaf item of its group. With
 * DynamicVisibility on, later column visibility changes are followed.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Utilities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Core.Managers;
using System.Linq;
using VALNEVIK.Huxley.UI.Framework.Integration.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	public class TextBlockEx : TextBlock, IDisposable
	{
		RoutedEventHandler HandlerOnLoaded;

		ReportView View;
		ReportColumn TaggingColumn = null;

		Binding _textBinding = null;
		Binding _visibilityBinding = null;

		string _ResourceKeyText = null;

		public TextBlockEx()
		{
			HandlerOnLoaded = new RoutedEventHandler(OnLoaded);
			this.Loaded += HandlerOnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Unhooking itself makes the setup below run only on the first load, even if the
			// element is unloaded and loaded again.
			this.Loaded -= HandlerOnLoaded;
			HandlerOnLoaded = null;

			if (!HasDataProperty)
				return;

			if (View == null)
				return;

			// Two columns with the same binding path make SingleOrDefault throw; no match gives
			// null.
			TaggingColumn = View.Columns.SingleOrDefault(i => i.BindingPathName == this.DataProperty);

			// With DynamicVisibility on, an element with no matching column is left untouched and
			// never subscribes to column changes.
			if (DynamicVisibility
				&& TaggingColumn == null)
				return;

			this.CustomProcess();

			if (DynamicVisibility)
			{
				View.Columns.ColumnVisibilityChanged += new EventHandler<ExReportColumnEventArgs>(OnColumnVisibilityChanged);
			}

		}

		private void OnColumnVisibilityChanged(object sender, ExReportColumnEventArgs e)
		{
			var dataPropertyNameFromNotification = e.Column.BindingPathName;
			
			if (dataPropertyNameFromNotification.IsBlank())
				return;

			if (dataPropertyNameFromNotification != this.DataProperty)
				return;

			if (e.Column.Visibility == Visibility.Visible)
			{
				// When the column is shown again, a bound DefaultVisibility is refreshed from its
				// source and takes precedence; otherwise the column's own visibility is copied.
				var defaultVisibilityBindingExpression = BindingOperations.GetBindingExpression(this, TextBlockEx.DefaultVisibilityProperty);
				if (defaultVisibilityBindingExpression != null)
				{
					defaultVisibilityBindingExpression.UpdateTarget();
					this.Visibility = this.DefaultVisibility;
					return;
				}
			}

			this.Visibility = e.Column.Visibility;
		}

		private bool HasDataProperty
		{
			get { return !this.DataProperty.IsBlank(); }
		}

		#region DependencyProperty Register Area

		public static readonly DependencyProperty DefaultVisibilityProperty = DependencyProperty.Register(
			"DefaultVisibility",
			typeof(Visibility),
			typeof(TextBlockEx),
			new PropertyMetadata(Visibility.Visible));

		public Binding TextBinding
		{
			get { return _textBinding; }
			set
			{
				_textBinding = value;
				if (_textBinding != null
				&& this.DataContext != null
				&& this.DataContext is System.Windows.Data.CollectionViewGroup)
				{
					// Inside a group, the binding source becomes the first item of the first leaf
					// group, reached by following the first subgroup at each level; an empty leaf
					// leaves the source unset.
					CollectionViewGroup cvg = this.DataContext as CollectionViewGroup;
					while (cvg.IsBottomLevel == false)
					{
						cvg = cvg.Items[0] as CollectionViewGroup;
					}

					if (cvg.ItemCount > 0)
					{
						_textBinding.Source = cvg.Items[0];
					}
				}

				BindingOperations.SetBinding(this, TextBlock.TextProperty, this._textBinding);
			}
		}

		public Binding VisibilityBinding
		{
			get { return _visibilityBinding; }
			set
			{
				_visibilityBinding = value;
				if (_visibilityBinding != null
				&& this.DataContext != null
				&& this.DataContext is System.Windows.Data.CollectionViewGroup)
				{
					// Uses the same first-leaf-item lookup as TextBinding, here feeding
					// DefaultVisibility.
					CollectionViewGroup cvg = this.DataContext as CollectionViewGroup;
					while (cvg.IsBottomLevel == false)
					{
						cvg = cvg.Items[0] as CollectionViewGroup;
					}

					if (cvg.ItemCount > 0)
					{
						_visibilityBinding.Source = cvg.Items[0];
					}
				}

				BindingOperations.SetBinding(this, TextBlockEx.DefaultVisibilityProperty, this._visibilityBinding);
			}
		}

		public string DataProperty { get; set; }

		public Visibility DefaultVisibility
		{
			get { return (Visibility)GetValue(TextBlockEx.DefaultVisibilityProperty); }
			set { SetValue(TextBlockEx.DefaultVisibilityProperty, value); }
		}

		public static readonly DependencyProperty IsDrillDownEnabledProperty =
			DependencyProperty.Register("IsDrillDownEnabled", typeof(bool), typeof(TextBlockEx),
			new PropertyMetadata(false));

		public bool IsDrillDownEnabled
		{
			get { return (bool)GetValue(IsDrillDownEnabledProperty); }
			set { SetValue(IsDrillDownEnabledProperty, value); }
		}

		private string _ResourceKey = null;

		public string ResourceKey
		{
			get { return _ResourceKey; }
			set
			{
				_ResourceKey = value;
				if (!string.IsNullOrEmpty(this.ResourceKey))
				{
					string localisedText = RFLocalisationUtil.GetRFLocalisedText(_ResourceKey);
					if (!string.IsNullOrEmpty(localisedText))
					{
						// Text found for the key is both remembered and shown; a blank lookup
						// leaves the label unchanged.
						this.LabelText = this._ResourceKeyText = localisedText;

					}
				}
			}
		}

		private string _LabelText;

		public string LabelText
		{
			get { return _LabelText; }
			set
			{
				// Once a resource key has produced text, that text overrides later assignments.
				// For example, setting "Qty" after a key resolved to "Quantity" still keeps
				// "Quantity".
				this._LabelText = string.IsNullOrEmpty(this._ResourceKeyText) ? value : this._ResourceKeyText;
				// A null label leaves the current Text in place.
				if (_LabelText != null)
				{
					this.Text = _LabelText;
				}
			}
		}

		/// <summary>
		/// Defaults to true, so by default an unmatched column leaves the element unprocessed.
		/// </summary>
		private bool _DynamicVisibility = true;

		//based on columnsettings in forecaster, Visibility = DefaultVisibility if column not found
		public bool DynamicVisibility
		{
			get { return _DynamicVisibility; }
			set { _DynamicVisibility = value; }
		}

		#endregion DependencyProperty Register Area

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			// Searches this element and its ancestors for a ReportView; without one, loading skips
			// all column-based processing.
			View = VisualTreeHelperEx.GetSelfAndParentByType<ReportView>(this);
			ApplyCursorStyle();
		}

		private void ApplyCursorStyle()
		{			
			if(this.View != null)
			{
				// Looks only in the view's own resources; if the key is absent, the style is left
				// as it is.
				var style = this.View.Resources["TextBlockExMouseCursorStyle"] as Style;
				if (style != null)
				{
					this.Style = style;
				}
			}
		}

		private void CustomProcess()
		{
			if (!HasDataProperty)
				return;

			if (DynamicVisibility
				&& TaggingColumn == null)
				return;

			//DefaultVisibility - use visibility on report definition
			//_visibilityBinding - define binding source in report definition
			//TaggingColumn.Visibility - check columnsetting where forecaster saved
			if (_visibilityBinding == null)
			{
				if (DynamicVisibility)
				{
					Visibility = TaggingColumn.Visibility;
				}
			}
			else
			{
				Visibility = DefaultVisibility;
				if (DefaultVisibility == Visibility.Visible
					&& TaggingColumn != null)
				{
					Visibility = TaggingColumn.Visibility;
				}
			}			


			// A label or a text binding already supplies the text, so the property lookup below is
			// skipped.
			if (!LabelText.IsBlank())
				return;

			if (_textBinding != null)
				return;

			object propertyValue = null;
			if (this.DataContext != null
				&& this.DataContext is System.Windows.Data.CollectionViewGroup)
			{
				CollectionViewGroup cvg = this.DataContext as CollectionViewGroup;
				while (cvg.IsBottomLevel == false)
				{
					cvg = cvg.Items[0] as CollectionViewGroup;
				}

				if (cvg.ItemCount > 0)
				{
					object firstItemSource = cvg.Items[0];

					// Reads the property by reflection on the item's runtime type; a missing
					// property or a null value clears the text.
					PropertyInfo pi = firstItemSource.GetType().GetProperty(this.DataProperty);

					if (pi != null)
						propertyValue = pi.GetValue(firstItemSource, null);
				}
			}

			this.Text = propertyValue == null ? null : propertyValue.ToString();
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Drops the held references and removes every binding set on this element.
			this.HandlerOnLoaded = null;
			this.View = null;
			this.TaggingColumn = null;
			BindingOperations.ClearAllBindings(this);
		}

		#endregion

	}
}
