/*
 * Provides the ribbon filter for to-do list orders: one checkbox for including orders without a
 * promise date, mirrored to the view model's FilterPropertyProvider. The constructor stores the
 * view model and presets the checkbox from the provider when a view model exists. Checked and
 * Unchecked are wired only after that, so the preset is not written back. Each later toggle stores
 * the box's state, and a reset reads the stored value back into the box.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    public partial class ToDoListOrdersFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Null when the view is built with the parameterless constructor.
        /// </summary>
        ToDoListOrdersDataViewModel _toDoListOrdersDataViewModel { get; set; }

        #region Constructor

        public ToDoListOrdersFilterRibbonView()
            : this(null)
        {
        }

        public ToDoListOrdersFilterRibbonView(ToDoListOrdersDataViewModel toDoListOrdersDataViewModel)
            : base(toDoListOrdersDataViewModel)
        {
            InitializeComponent();
            // Stored here because InitialiseFilterItems and the handlers read this field rather
            // than the base view model.
            _toDoListOrdersDataViewModel = toDoListOrdersDataViewModel;
            InitialiseFilterItems();
        }
        #endregion

        private void InitialiseFilterItems()
        {
            if (_toDoListOrdersDataViewModel != null)
            {
                chkIncludeWithoutPromiseDate.IsChecked = _toDoListOrdersDataViewModel.FilterPropertyProvider.IncludeWithoutPromiseDate;
            }
            chkIncludeWithoutPromiseDate.Checked += chkIncludeWithoutPromiseDate_Changed;
            chkIncludeWithoutPromiseDate.Unchecked += chkIncludeWithoutPromiseDate_Changed;
        }

        public override void OnFiltersReset()
        {
            // Assigning the stored value raises Checked or Unchecked only if the box state
            // differs, and the handler then writes the same value back.
            chkIncludeWithoutPromiseDate.IsChecked = _toDoListOrdersDataViewModel.FilterPropertyProvider.IncludeWithoutPromiseDate;
        }

        private void chkIncludeWithoutPromiseDate_Changed(object sender, RoutedEventArgs e)
        {
            // An indeterminate state is stored as false.
            _toDoListOrdersDataViewModel.FilterPropertyProvider.IncludeWithoutPromiseDate = this.chkIncludeWithoutPromiseDate.IsChecked.HasValue ? this.chkIncludeWithoutPromiseDate.IsChecked.Value : false;
        }
    }
}
