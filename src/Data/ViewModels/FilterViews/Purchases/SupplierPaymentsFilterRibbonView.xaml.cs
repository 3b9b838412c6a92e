using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using System;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierPaymentsFilterRibbonView.xaml
    /// </summary>
    public partial class SupplierPaymentsFilterRibbonView
    {
        #region Constructors

        public SupplierPaymentsFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// The parameterless constructor passes null; InitialiseFilterItems then leaves the
        /// filter controls unfilled.
        /// </summary>
        public SupplierPaymentsFilterRibbonView(ISupplierPaymentsDataViewModel purchaseViewModel)
            :base(purchaseViewModel) 
        {
            InitializeComponent();
            InitialiseFilterItems();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get the instance of the ViewModel View is been working against.
        /// This is type safe version of the base type.
        /// </summary>
        public ISupplierPaymentsDataViewModel DataViewModel
        {
            // Null when the base view model does not implement ISupplierPaymentsDataViewModel.
            get { return base.DataViewModel as ISupplierPaymentsDataViewModel; }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Initialise the filter controls from the filter values of the ViewModel
        /// </summary>
        private void InitialiseFilterItems()
        {
            // Filled before the handlers are attached, so setting the stored identifier does not
            // raise IdentifierChanged and write it back.
            if (DataViewModel != null)
            {
                cardsSelControl.PreSelectedIds =      DataViewModel.FilterPropertyProvider.CardFilters;
                txtIdentifier.Text =                  DataViewModel.FilterPropertyProvider.Identifier;
            }

            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
            txtIdentifier.TextChanged             += IdentifierChanged;
        }

        /// <summary>
        /// Update the appropriate viewmodel property when entity selection change
        /// </summary>
        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
                DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Update the preselected ids when the selection button get clicked
        /// </summary>
        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Reloads the preselection from the view model when browsing starts, so the picker
            // shows the current card filters.
            if (DataViewModel != null)
                cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
        }

        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            // This handler, unlike the selection handlers, does not check DataViewModel for null.
            DataViewModel.FilterPropertyProvider.Identifier = txtIdentifier.Text;
        }
        #endregion
        
        #region Overrides

        /// <summary>
        /// Resets only the supplier selection and identifier; clearing the text fires
        /// IdentifierChanged, which stores the empty identifier in the view model.
        /// </summary>
        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            txtIdentifier.Text = string.Empty;
        }
        #endregion
    }
}
