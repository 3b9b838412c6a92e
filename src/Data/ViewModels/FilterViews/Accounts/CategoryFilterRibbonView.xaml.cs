/*
 * Connects a category selection control to the CategoryNumber list in the category view model's
 * FilterProperties. Stored numbers are preselected at construction and again on each browse click,
 * and every selection change is written back. The constructor also keeps its argument in the
 * private CategoryListDataViewModel property, which the handlers use, while initialisation reads
 * through the typed DataViewModel. Without a view model, no handlers or Loaded hook are attached.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
	/// <summary>
	/// Interaction logic for CategoryFilterRibbonView.xaml
	/// </summary>
	public partial class CategoryFilterRibbonView : ReportPrimaryFiltersView
	{
		/// <summary>
		/// Hides the base property with a typed one; the 'as' cast yields null for other types, and
		/// the constructor tests for that.
		/// </summary>
		public new CategoryListDataViewModel DataViewModel
		{
			get { return base.DataViewModel as CategoryListDataViewModel; }
		}

		public CategoryFilterRibbonView()
			: this(null)
		{
		}

		public CategoryFilterRibbonView(CategoryListDataViewModel categoryDataViewModel)
			: base(categoryDataViewModel)
		{
			CategoryListDataViewModel = categoryDataViewModel;
			InitializeComponent();
			if (DataViewModel != null)
			{
				InitialiseFilterItems();
				// The Loaded hook is attached only when a view model exists, because it reads
				// FilterProperties.
				this.Loaded += OnFiltersViewLoaded;
			}
		}

		private void OnFiltersViewLoaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// Copies the stored category numbers into SelectedCategoryNumbers once the view has
			// loaded.
			SelectedCategoryNumbers = DataViewModel.FilterProperties.CategoryNumber;
		}

		private CategoryListDataViewModel CategoryListDataViewModel { get; set; }

		private void InitialiseFilterItems()
		{
			categoriesSelControl.PreSelectedIds = DataViewModel.FilterProperties.CategoryNumber;
			categoriesSelControl.EntitySelectionBrowseButtonClicked += categoriesSelControl_EntitySelectionBrowseButtonClicked;
			categoriesSelControl.EntitySelectionChanged += categoriesSelControl_EntitySelectionChanged;
		}

		private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
		{
			categoriesSelControl.PreSelectedIds = CategoryListDataViewModel.FilterProperties.CategoryNumber;
		}

		private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			CategoryListDataViewModel.FilterProperties.CategoryNumber = args.EntitySelection.SelectedEntityIds;
		}

		public override void OnFiltersReset()
		{
			categoriesSelControl.ResetControl();
			// Reset clears the control and sets the cached numbers to null.
			SelectedCategoryNumbers = null;
		}

		private IEnumerable<int> SelectedCategoryNumbers { get; set; }
	}
}
