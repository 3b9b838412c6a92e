/*
 * Provides the ribbon filter for to-do list receivables: one checkbox that limits the list to
 * overdue items, mirrored to the view model's FilterPropertyProvider. The constructor stores the
 * view model and presets the checkbox from the provider when a view model exists. Checked and
 * Unchecked are wired only afterwards, so the preset is not written back. Each toggle stores the
 * box's state, and a reset reloads the stored value into the box.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    public partial class ToDoListReceivablesFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Null when the view is built with the parameterless constructor.
        /// </summary>
        ToDoListReceivablesDataViewModel _toDoListReceivablesDataViewModel { get; set; }

        #region Constructor

        public ToDoListReceivablesFilterRibbonView()
            : this(null)
        {
        }

        public ToDoListReceivablesFilterRibbonView(ToDoListReceivablesDataViewModel toDoListReceivablesDataViewModel)
            : base(toDoListReceivablesDataViewModel)
        {
            InitializeComponent();
            // Stored here because InitialiseFilterItems and the handlers read this field rather
            // than the base view model.
            _toDoListReceivablesDataViewModel = toDoListReceivablesDataViewModel;
            InitialiseFilterItems();
        }
        #endregion

        private void InitialiseFilterItems()
        {
            if (_toDoListReceivablesDataViewModel != null)
            {
                chkIncludeOverdueOnly.IsChecked = _toDoListReceivablesDataViewModel.FilterPropertyProvider.IncludeOverdueOnly;
            }
            chkIncludeOverdueOnly.Checked += chkIncludeOverdueOnly_Changed;
            chkIncludeOverdueOnly.Unchecked += chkIncludeOverdueOnly_Changed;
        }

        public override void OnFiltersReset()
        {
            // Assigning the stored value raises Checked or Unchecked only if the box state
            // differs, and the handler then writes the same value back.
            chkIncludeOverdueOnly.IsChecked = _toDoListReceivablesDataViewModel.FilterPropertyProvider.IncludeOverdueOnly;
        }

        private void chkIncludeOverdueOnly_Changed(object sender, RoutedEventArgs e)
        {
            // An indeterminate state is stored as false.
            _toDoListReceivablesDataViewModel.FilterPropertyProvider.IncludeOverdueOnly = this.chkIncludeOverdueOnly.IsChecked.HasValue ? this.chkIncludeOverdueOnly.IsChecked.Value : false;
        }        
    }
}
