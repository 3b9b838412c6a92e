/*
 * Shows report records as stacked label and value blocks instead of a table. On initialisation it
 * hides the inherited table list and adds its own items control to the body. When a data context
 * arrives it builds an item template from ReferenceColumns, connects the report data view model's
 * events and binds the items to the data provider's collection. Each record becomes a bordered
 * ReportNonTableItemDataGrid holding one ReportNonTableDataPanel per reference column, placed at
 * the grid row and column set on that column. Columns returns the same collection, so code working
 * through the base view sees the reference columns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base
{
    public class NonTableBasedReportView : ReportView, INonTableBasedReportView
    {
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(NonTableBasedReportView),
                                        new UIPropertyMetadata(null));

        public static readonly DependencyProperty ItemsPanelTemplateProperty =
            DependencyProperty.Register("ItemsPanelTemplate", typeof(ItemsPanelTemplate), typeof(NonTableBasedReportView),
                                        new UIPropertyMetadata(null));

        public static readonly DependencyProperty ItemContainerStyleProperty =
            DependencyProperty.Register("ItemContainerStyle", typeof(Style), typeof(NonTableBasedReportView),
                                        new UIPropertyMetadata(null));

        /// <summary>
        /// Record count read from the data provider when the data context is set. HasData is true
        /// only when it is above zero.
        /// </summary>
        private int _dataRecordCount;
        private ReportColumnCollection _referenceColumns;

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // The inherited table list is hidden and records are shown by DataItemsControl
            // instead. That control sits 20 units below the item before it and stretches to full
            // width.
            DataListContainer.Visibility = Visibility.Collapsed;
            DataItemsControl = new NonTableReportDataItemsControl
                                   {
                                       Margin = new Thickness(0, 20, 0, 0),
                                       VerticalAlignment = VerticalAlignment.Top,
                                       HorizontalAlignment = HorizontalAlignment.Stretch
                                   };

            BodyItems.Add(DataItemsControl);
        }

        public NonTableReportDataItemsControl DataItemsControl
        {
            get;
            private set;
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // A null context returns at once, with nothing built or subscribed.
            if (DataContext == null)
            {
                return;
            }

            // The template is built before ItemsSource is set, so each item is generated with its
            // column panels in place. Columns added to ReferenceColumns later are only picked up
            // when the data context changes again.
            CreateItemTemplate();

            // The direct cast throws if DataViewModel does not implement IReportDataViewModel.
            var data = (IReportDataViewModel)DataViewModel;

            data.DataViewPropertyChanged += OnReportDataViewPropertyChanged;

            InitialiseReportTable(true);

            IReportAysncDataProvider dataProvider = data.CreateAysncDataProvider();

            dataProvider.DataLoadProgressChanged +=
                (sender, pe) => RaiseDataLoadProgressChanged(pe);
            dataProvider.DataLoadCompleted += (sender, ce) => RaiseDataLoadCompletedEvent();

            // Completion is raised here when the provider reports it has already loaded, so
            // listeners get it even though the DataLoadCompleted handler was attached only now.
            if (dataProvider.HasLoaded)
            {
                RaiseDataLoadCompletedEvent();
            }

            // Read only here, so HasData reflects the count at the time the data context was set.
            _dataRecordCount = dataProvider.TotalDataRecordCount;

            IEnumerable dataCollection = dataProvider.DesignTimeDataCollection;
            DataItemsControl.ItemsSource = dataCollection;
            data.DataFiltersChanged += ReportView_DataFiltersChanged;
            data.RebindingNeeded += ReportView_RebindingNeeded;
        }

        public override bool HasData
        {
            get
            {
                return _dataRecordCount > 0;
            }
        }

        public DataTemplate ItemTemplate
        {
            get
            {
                // ReSharper disable once PossibleNullReferenceException
                return (DataTemplate)GetValue(ItemTemplateProperty);
            }
            set
            {
                SetValue(ItemTemplateProperty, value);
            }
        }

        public ItemsPanelTemplate ItemsPanelTemplate
        {
            get
            {
                // ReSharper disable once PossibleNullReferenceException
                return (ItemsPanelTemplate)GetValue(ItemsPanelTemplateProperty);
            }
            set
            {
                SetValue(ItemsPanelTemplateProperty, value);
            }
        }

        public Style ItemContainerStyle
        {
            get
            {
                // ReSharper disable once PossibleNullReferenceException
                return (Style)GetValue(ItemContainerStyleProperty);
            }
            set
            {
                SetValue(ItemContainerStyleProperty, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ReportColumnCollection ReferenceColumns
        {
            get
            {
                // Created on first access, so the getter never returns null, and design-time
                // content and Columns share one instance.
                return _referenceColumns ?? (_referenceColumns = new ReportColumnCollection());
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public override ReportColumnCollection Columns
        {
            get
            {
                return ReferenceColumns;
            }
        }

        private void CreateItemTemplate()
        {
            var @dataTemplate = new DataTemplate();

            // Each record is wrapped in a Border with 2 units of padding and a 2-unit gray line
            // along the bottom only, separating consecutive records.
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.PaddingProperty, new Thickness(2));
            border.SetValue(Border.BorderThicknessProperty, new Thickness(0, 0, 0, 2));
            border.SetValue(Border.BorderBrushProperty, Brushes.Gray);

            FrameworkElementFactory itemPanel = new FrameworkElementFactory(typeof(ReportNonTableItemDataGrid));

            if (ReferenceColumns != null)
            {
                foreach (ReportColumn column in ReferenceColumns)
                {
                    FrameworkElementFactory dataItem = new FrameworkElementFactory(typeof(ReportNonTableDataPanel));
                    dataItem.SetValue(ReportNonTableDataPanel.ReferenceColumnProperty, column);
                    // Position comes from the attached Grid properties set on the column itself,
                    // so each column decides where its label and value panel sits in the record
                    // grid.
                    dataItem.SetValue(Grid.RowProperty, column.GetValue(Grid.RowProperty));
                    dataItem.SetValue(Grid.ColumnProperty, column.GetValue(Grid.ColumnProperty));
                    dataItem.SetValue(Grid.ColumnSpanProperty, column.GetValue(Grid.ColumnSpanProperty));
                    itemPanel.AppendChild(dataItem);
                }
            }

            border.AppendChild(itemPanel);

            dataTemplate.VisualTree = border;
            // Sealing makes the template read-only before it is handed to the items control.
            dataTemplate.Seal();

            DataItemsControl.ItemTemplate = dataTemplate;
        }
    }
}
