/*
 * Items-only pre-filter with no dates, built on the ItemsSelection control from XAML and limited
 * to inventory items. Anonymous handlers record the chosen ids and the inactive flag, and feed the
 * ids back as the preselection on browse. GetReportParams writes SELECTEDITEMS and
 * SHOWINACTIVEITEMS without any validation. HasError is always false and the layout reports one
 * row.
 */
using System.ComponentModel;
using System;
using System.Linq;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Interaction logic for ReportItemPreFilter.xaml
    /// </summary>
    public partial class ReportItemPreFilter : Base.ReportPrimaryFiltersView, IReportPreFiltersView, IReportFilterViewLayoutDetails
    {
        private bool _showInactiveItems;
        /// <summary>
        /// Null until the first selection event; GetReportParams treats null and empty alike.
        /// </summary>
        private IEnumerable<int> _selectedItems;

        /// <summary>
        /// Gets the list of selected items
        /// </summary>
        public IEnumerable<int> SelectedItems
        {
            get { return _selectedItems; }
        }

        /// <summary>
        /// Gets whether to show inactive items
        /// </summary>
        public bool ShowInactiveItems
        {
            get { return _showInactiveItems; }
        }
        public RFDataParameterCollection GetReportParams()
        {            
            // Null and empty selections are both sent as null.
            DataViewModel.SetReportParameter("SELECTEDITEMS", SelectedItems != null && SelectedItems.Any() ? SelectedItems : null);                        
            DataViewModel.SetReportParameter("SHOWINACTIVEITEMS", ShowInactiveItems);
            return DataViewModel.DataParameters;
        }

        public bool HasError { get { return false; } }

        public void ShowErrorMessage()
        {            
        }

        public int NumberFilterRows
        {
            get
            {
                return 1;
            }
        }

        public ReportItemPreFilter(IReportDataViewModel reportDataViewModel): base(reportDataViewModel)
        {
            InitializeComponent();

            // In the designer, no filter or handlers are wired up.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ItemsSelection.FilterParameters = new RFDataParameterCollection { { "OnlyInventoriedItems", new object[] { ItemType.InventoryItem } } };
            ItemsSelection.EntitySelectionChanged += delegate(object sender, EntitySelectionChangedEventArgs args)
            {
                // A None selection becomes an empty list; a missing inactive flag counts as false.
                _selectedItems = args.EntitySelection.SelectionType ==
                                 EntitySelectionType.None ? Enumerable.Empty<int>() : args.EntitySelection.SelectedEntityIds;
                _showInactiveItems = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault();
            };

            ItemsSelection.EntitySelectionBrowseButtonClicked += delegate(object sender, EventArgs args) 
            {
                ItemsSelection.PreSelectedIds = SelectedItems;
            };            
        }
    }
}
