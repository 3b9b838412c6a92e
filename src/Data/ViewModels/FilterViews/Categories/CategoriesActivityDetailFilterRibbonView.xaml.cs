/*
 * Keeps the primary filter controls of the categories activity detail report in step with the
 * FilterPropertyProvider of the view model, in both directions. When built with a view model,
 * InitialiseFilterItems copies the provider's account and category ids, period option and source
 * journal into the controls. It then subscribes handlers that write each later user change back
 * into the provider. OnFiltersReset pushes provider values into the controls again while
 * _notTrigger is set. The typed view model comes from casting the base DataViewModel.
 */
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Presentation.API.FilterPropertyProviders.ReportViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories
{
    /// <summary>
    /// Code behind of VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories.CategoriesActivityDetailFilterRibbonView
    /// </summary>
    public partial class CategoriesActivityDetailFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Set to true only while OnFiltersReset writes provider values into the controls; only the
        /// source journal handler reads it.
        /// </summary>
        private bool _notTrigger;

        /// <summary>
        /// Create a Activity Detail Report RibbonView
        /// </summary>
        public CategoriesActivityDetailFilterRibbonView() : this(null)
        {
            // The parameterless constructor passes a null view model to the base, then resets.
            ResetFilters();
        }

        /// <summary>
        /// Create a Activity Detail Report RibbonView with a specified Activity Detail Data View Model
        /// </summary>
        /// <param name="categoriesActivityDetailDataViewModel">The Activity Detail Data View Model.</param>
        public CategoriesActivityDetailFilterRibbonView(API.Reports.ViewModels.IReportDataViewModel categoriesActivityDetailDataViewModel)
            : base(categoriesActivityDetailDataViewModel)
        {
            // The controls must exist before InitialiseFilterItems touches them, so this call
            // comes first.
            InitializeComponent();

            // With a null view model the controls are neither filled nor wired to handlers, so
            // user changes are not written to any provider.
            if (CatActDetDataViewModel != null)
                InitialiseFilterItems();
        }

        #region ACCESSORS

        /// <summary>
        /// Get the Period13Options filter value.
        /// </summary>
        public Period13Options Period13Option
        {
            // Read straight from the combo box, so it reflects the current selection even before
            // the handler has copied it into the provider.
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
        }

        #endregion

        #region PROVIDERS

        private CategoriesActivityDetailDataViewModel CatActDetDataViewModel
        {
            // A direct cast: a null DataViewModel gives null, while a view model of another type
            // throws InvalidCastException.
            get { return (CategoriesActivityDetailDataViewModel)DataViewModel; }
        }

        /// <summary>
        /// Resets the filter views to the state of the data view model.
        /// </summary>
        public override void OnFiltersReset()
        {
            // While this is true, the SourceJournal assignment below does not make
            // cmbFilterSourceJournal_SelectionChanged write the same value back into the provider.
            this._notTrigger = true;
            this.acctsSelControl.ResetControl();
            this.categoriesSelControl.ResetControl();
            this.cmbFilterByTransaction.SelectedPeriod13Option = this.CatActDetDataViewModel.FilterPropertyProvider.DisplayTransaction;
            this.cmbFilterSourceJournal.SelectedValue = this.CatActDetDataViewModel.FilterPropertyProvider.SourceJournal;
            this._notTrigger = false;
        }

        #endregion

        #region PRIVATE METHODS

        private void InitialiseFilterItems()
        {
            // These four assignments run before any handler is subscribed, so filling the controls
            // from the provider does not echo back into the provider.
            acctsSelControl.PreSelectedIds = CatActDetDataViewModel.FilterPropertyProvider.AccountFilters;
            categoriesSelControl.PreSelectedIds = CatActDetDataViewModel.FilterPropertyProvider.CategoriesFilters;
            cmbFilterByTransaction.SelectedPeriod13Option = CatActDetDataViewModel.FilterPropertyProvider.DisplayTransaction;
            cmbFilterSourceJournal.SelectedValue = CatActDetDataViewModel.FilterPropertyProvider.SourceJournal;

            this.acctsSelControl.EntitySelectionBrowseButtonClicked += this.acctsSelControl_EntitySelectionBrowseButtonClicked;
            this.acctsSelControl.EntitySelectionChanged += this.acctsSelControl_EntitySelectionChanged;
            this.categoriesSelControl.EntitySelectionBrowseButtonClicked += this.categoriesSelControl_EntitySelectionBrowseButtonClicked;
            this.categoriesSelControl.EntitySelectionChanged += this.categoriesSelControl_EntitySelectionChanged;
            this.cmbFilterSourceJournal.SelectionChanged += this.cmbFilterSourceJournal_SelectionChanged;
            this.cmbFilterByTransaction.SelectionChanged += this.cmbFilterByTransaction_SelectionChanged;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The provider takes whatever option the combo box now shows.
            CatActDetDataViewModel.FilterPropertyProvider.DisplayTransaction = cmbFilterByTransaction.SelectedPeriod13Option;
        }

        private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTrigger)
                return;

            // An unboxing cast, so SelectedValue must hold a boxed SourceJournalTypes value at
            // this point.
            CatActDetDataViewModel.FilterPropertyProvider.SourceJournal = (SourceJournalTypes)cmbFilterSourceJournal.SelectedValue;
        }

        private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // The provider takes the control's full current id selection, replacing the previous
            // one.
            CatActDetDataViewModel.FilterPropertyProvider.CategoriesFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            // Reloads the ids stored in the provider into the control, so browsing starts from the
            // last selection that was saved.
            categoriesSelControl.PreSelectedIds = CatActDetDataViewModel.FilterPropertyProvider.CategoriesFilters;
        }

        private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // The provider takes the full set of selected account ids, replacing any earlier
            // value.
            CatActDetDataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            // Same reload as for categories: the control gets the account ids held in the provider
            // before the browse goes ahead.
            this.acctsSelControl.PreSelectedIds = CatActDetDataViewModel.FilterPropertyProvider.AccountFilters;
        }

        #endregion
    }
}
