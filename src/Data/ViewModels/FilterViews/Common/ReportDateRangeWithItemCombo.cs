/*
 * Date-range filter with an "Items:" selector limited to inventory items through the
 * OnlyInventoriedItems filter parameter. The selection-changed handler records the chosen ids and
 * the inactive-items flag. The browse handler passes those ids back as the preselection.
 * GetReportParams adds SELECTEDITEMS and SHOWINACTIVEITEMS after the base date parameters, only
 * when those validated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class ReportDateRangeWithItemCombo : ReportDateRangeWithComboPreFilterBase
    {
        /// <summary>
        /// Starts empty so SelectedItems is not null before the first selection event.
        /// </summary>
        private IEnumerable<int> _selectedItems = Enumerable.Empty<int>();
        private bool _isShowInactiveItems;
        private readonly ISelectionControl _itemSelectionControl;

        public ReportDateRangeWithItemCombo(IReportDataViewModel reportDataViewModel)
           : this(reportDataViewModel, new ItemsSelectionControl { IsSelectedValueNullable = false})
        {
        }
        /// <summary>
        /// The base constructor builds the grid and dates first, so AddComboSet can place this
        /// control on the next row.
        /// </summary>
        public ReportDateRangeWithItemCombo(IReportDataViewModel reportDataViewModel, ISelectionControl selectionControl)
            : base(reportDataViewModel)
        {
            _itemSelectionControl = selectionControl;
            AddComboSet("Items:", _itemSelectionControl, DefaultFilterProperties.DefaultWideComboWidth);
            _itemSelectionControl.FilterParameters = new RFDataParameterCollection {{"OnlyInventoriedItems", new object[]{ItemType.InventoryItem}}};
            _itemSelectionControl.EntitySelectionChanged += itemSelectionControl_EntitySelectionChanged;
            _itemSelectionControl.EntitySelectionBrowseButtonClicked += itemSelectionControl_EntitySelectionBrowseButtonClicked;
        }
        private void itemSelectionControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            _itemSelectionControl.PreSelectedIds = SelectedItems;            
        }
        private void itemSelectionControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // A None selection becomes an empty list; any other type takes the ids as given.
            _selectedItems = args.EntitySelection.SelectionType ==
                EntitySelectionType.None ? Enumerable.Empty<int>() : args.EntitySelection.SelectedEntityIds;
            // A missing inactive flag counts as false.
            _isShowInactiveItems = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault();
        }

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
        public bool IsShowInactiveItems
        {
            get { return _isShowInactiveItems; }
        }
        public override RFDataParameterCollection GetReportParams()
        {
            base.GetReportParams();
            if (!HasError)
            {
                // An empty selection is sent as null rather than an empty list.
                DataViewModel.SetReportParameter("SELECTEDITEMS", SelectedItems != null && SelectedItems.Any() ? SelectedItems : null);
                DataViewModel.SetReportParameter("SHOWINACTIVEITEMS", IsShowInactiveItems);
            }
            return DataViewModel.DataParameters;
        }

    }
}
