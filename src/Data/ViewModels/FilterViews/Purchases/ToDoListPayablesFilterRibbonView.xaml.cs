/*
 * Links an overdue-only checkbox to the to-do payables model's IncludeOverdueOnly flag. The box is
 * filled from the model when a model exists, and each later check or uncheck writes back. Reset
 * reloads the box from the model instead of using a fixed default.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;

using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
	/// <summary>
	/// Interaction logic for ToDoListPayablesFilterRibbonView.xaml
	/// </summary>
	public partial class ToDoListPayablesFilterRibbonView : ReportPrimaryFiltersView {

		/// <summary>
		/// Holds the model from the constructor. It is null when the parameterless constructor is
		/// used.
		/// </summary>
		private ToDoListPayablesDataViewModel _toDoListPayablesDataViewModel { get; set; }
		
		
		public ToDoListPayablesFilterRibbonView()
		    : this(null)
		{
		}
		
	    public ToDoListPayablesFilterRibbonView(ToDoListPayablesDataViewModel toDoListPayablesDataViewModel)
	        : base(toDoListPayablesDataViewModel)
	    {
            InitializeComponent();

	        _toDoListPayablesDataViewModel = toDoListPayablesDataViewModel;
	        
	        InitialiseFilterItems();
	    }
	
	    void InitialiseFilterItems()
	    {
            if (_toDoListPayablesDataViewModel != null)
            {
                chkIncludeOverdueOnly.IsChecked = _toDoListPayablesDataViewModel.FilterPropertyProvider.IncludeOverdueOnly;
            }

            // Subscribed after the initial value is set, so loading that value does not trigger a
            // write-back. The subscription happens even without a model.
            chkIncludeOverdueOnly.Checked += chkIncludeOverdueOnly_Changed;
            chkIncludeOverdueOnly.Unchecked += chkIncludeOverdueOnly_Changed;
	    }
	
	    public override void OnFiltersReset()
	    {
	        // Shows whatever IncludeOverdueOnly holds when reset is called. Because every box
	        // change is already written to the model, this changes the box only if the model value
	        // was set elsewhere.
	        chkIncludeOverdueOnly.IsChecked = _toDoListPayablesDataViewModel.FilterPropertyProvider.IncludeOverdueOnly;
	    }
	
	    void chkIncludeOverdueOnly_Changed(object sender, RoutedEventArgs e)
	    {
	        // An indeterminate (null) check state is stored as false.
	        _toDoListPayablesDataViewModel.FilterPropertyProvider.IncludeOverdueOnly = chkIncludeOverdueOnly.IsChecked.HasValue ? chkIncludeOverdueOnly.IsChecked.Value : false;
	    }

	}
}
