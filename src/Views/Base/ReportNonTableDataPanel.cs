/*
 * Displays one field of a record as a label and a value side by side in a two-column grid. Setting
 * ReferenceColumn builds both text blocks: the label from the column header, and the value through
 * a new one-way binding on the column's BindingPathName. Visibility is decided when the panel
 * loads and again whenever the column's visibility changes. The panel collapses when the column is
 * missing or not visible, or when the value text is empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base
{
    public class ReportNonTableDataPanel : Grid
    {
        public ReportNonTableDataPanel()
        {
            // Column 0 holds the label and column 1 the value. Both definitions are star-sized by
            // default, so each gets half the width.
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());
            // Visibility is first checked once the panel is loaded into the tree, so the bound
            // value text can be tested.
            this.Loaded += ReportNonTableDataPanelLoaded;
        }

        private void ReportNonTableDataPanelLoaded(object sender, RoutedEventArgs e)
        {
            SetVisisblity();
        }
        

        private void SetVisisblity()
        {
            if (this.ReferenceColumn != null && this.ReferenceColumn.Visibility == Visibility.Visible)
            {
                // When the column is visible but no value block exists yet, the panel's visibility
                // is left unchanged.
                if (_valueTextBlock != null)
                {
                    // An empty value hides the whole field, label included. For example, a blank
                    // email shows neither its label nor a value.
                    this.Visibility = (string.IsNullOrEmpty(_valueTextBlock.Text))
                                          ? Visibility.Collapsed
                                          : Visibility.Visible;
                }
            }
            else
            {
                this.Visibility = Visibility.Collapsed;
            }
        }

        public static readonly DependencyProperty ReferenceColumnProperty =
            DependencyProperty.Register("ReferenceColumn", typeof(ReportColumn), typeof(ReportNonTableDataPanel),
                                        new UIPropertyMetadata(null, OnReferenceColumnPropertyChanged));

        public ReportColumn ReferenceColumn
        {
            get
            {
                // ReSharper disable once PossibleNullReferenceException
                return (ReportColumn)GetValue(ReferenceColumnProperty);
            }
            set
            {
                SetValue(ReferenceColumnProperty, value);
            }
        }

        private static void OnReferenceColumnPropertyChanged(
            DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var dataPanel = dependencyObject as ReportNonTableDataPanel;
            if (dataPanel != null)
            {
                // Runs for every new value, including null; CreateDataFields returns without
                // changes when the column is null.
                dataPanel.CreateDataFields();
            }
        }

        #region Data Binding Field Creation


        /// <summary>
        /// The Text block used to display the value.
        /// </summary>
        private TextBlock _valueTextBlock;

        #endregion

        private void CreateDataFields()
        {
            if (ReferenceColumn == null)
            {
                return;
            }

            // Re-evaluated on each visibility change of the column, so hiding a column collapses
            // this field in every record.
            ReferenceColumn.VisibilityChanged += (s, e) => SetVisisblity();

            // Create a TextBlock containing the Label for this field.
            var labelTextBlock = new TextBlock
                                     {
                                         VerticalAlignment = VerticalAlignment.Center,
                                         TextAlignment = TextAlignment.Left,
                                         Margin = new Thickness(4, 2, 4, 2)
                                     };
            if (ReferenceColumn.Header != null)
            {
                // A header of "Name" gives the label "Name:". With a null header the label stays
                // empty.
                labelTextBlock.Text = string.Format("{0}:", ReferenceColumn.Header);
                labelTextBlock.TextAlignment = ReferenceColumn.NonTableHeaderAlignment;
            }

            // Create a TextBlock containing the data for this field.
            _valueTextBlock = new TextBlock
                                  {
                                      VerticalAlignment = VerticalAlignment.Center,
                                      TextAlignment = TextAlignment.Left,
                                      Margin = new Thickness(4, 2, 4, 2)
                                  };
            _valueTextBlock.TextAlignment = ReferenceColumn.NonTableDataAlignment;
            _valueTextBlock.TextWrapping = ReferenceColumn.TextWrapping;
            _valueTextBlock.SetValue(Grid.ColumnProperty, 1);


            // Only the Converter and StringFormat are taken from the column's own Binding; the
            // path comes from BindingPathName. If the column's Binding is not a Binding, the value
            // gets no binding, its text stays empty, and SetVisisblity collapses the field.
            var binding = ReferenceColumn.Binding as Binding;
            if (binding != null)
            {
                Binding newBinding = new Binding(ReferenceColumn.BindingPathName)
                {
                    Mode = BindingMode.OneWay,
                    Converter = binding.Converter,
                    StringFormat = binding.StringFormat
                };
              
                _valueTextBlock.SetBinding(TextBlock.TextProperty, newBinding);
            }

            Children.Add(labelTextBlock);
            Children.Add(_valueTextBlock);

        }

    }
}
