using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierPaymentHistoryFilterRibbonView.xaml
    /// </summary>
    public partial class SupplierPaymentHistoryFilterRibbonView
    {
        #region Constructors

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SupplierPaymentHistoryFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// The parameterless constructor passes null; InitialiseFilterItems then leaves the
        /// filter controls unfilled.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SupplierPaymentHistoryFilterRibbonView(SupplierPaymentHistoryDataViewModel purchaseViewModel)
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
        public SupplierPaymentHistoryDataViewModel DataViewModel
        {
            // Null when the base view model is missing or is not a
            // SupplierPaymentHistoryDataViewModel.
            get { return base.DataViewModel as SupplierPaymentHistoryDataViewModel; }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Initialise the filter controls from the filter values of the ViewModel
        /// </summary>
        private void InitialiseFilterItems()
        {
            // Controls are filled from the view model before the handlers are attached, so loading
            // the stored identifier does not raise IdentifierChanged and write it straight back.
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
            if(DataViewModel != null)
                DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Update the preselected ids when the selection button get clicked
        /// </summary>
        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Refreshes the preselection from the view model just before browsing, so the picker
            // opens with the current card filters even if they changed since construction.
            if (DataViewModel != null)
                cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
        }

        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            // Unlike the selection handlers, this has no null check on DataViewModel.
            DataViewModel.FilterPropertyProvider.Identifier = txtIdentifier.Text;
        }
        #endregion
        
        #region Overrides

        /// <summary>
        /// Only the supplier selection and identifier are reset here; clearing the text raises
        /// IdentifierChanged, which pushes the empty identifier to the view model.
        /// </summary>
        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            txtIdentifier.Text = string.Empty;
        }
        #endregion
    }
}
