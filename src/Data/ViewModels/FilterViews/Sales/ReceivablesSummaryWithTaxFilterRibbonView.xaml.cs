/*
 * Shows the primary filters for receivables summary-with-tax reports, a card selection and an
 * identifier text box. Both are kept in the receivables view model's FilterPropertyProvider. The
 * constructor copies the provider's values into the controls when the view model casts, then
 * always attaches the handlers that write later changes back. OnFiltersReset resets the card
 * control and empties the identifier.
 */
using System;
using VALNEVIK.Huxley.RF.Core.Base;
using Huxley.UI.Decorators;
using System.Windows;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    using API.Reports.ViewModels;
    using Common;
    using Huxley.UI.Decorators;
    using Huxley.UI.Resources;
    using Huxley.UI.ViewModels;
    using Base;

    /// <summary>
    /// Interaction logic for ReceivablesSummaryWithTaxFilterRibbonView.xaml
    /// </summary>
    public partial class ReceivablesSummaryWithTaxFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Constructors

        /// <summary>
        /// This leaves ReceivablesDVM null, so no provider values are loaded, but the handlers are
        /// still attached.
        /// </summary>
        public ReceivablesSummaryWithTaxFilterRibbonView()
            : this(null)
        {
            
        }
        public ReceivablesSummaryWithTaxFilterRibbonView(Data.ViewModels.Sales.IReceivablesDataViewModel ReceivablesSummaryWithTaxDataViewModel)
            : base(ReceivablesSummaryWithTaxDataViewModel)
        {
            InitializeComponent();
            // This runs whether or not the view model casts; only the value loading inside it
            // depends on that.
            InitialiseFilterItems();
        }

        #endregion

        #region Properties

        private Data.ViewModels.Sales.IReceivablesDataViewModel ReceivablesDVM
        {
            get
            {
                // This is null when the data view model is null or doesn't implement
                // IReceivablesDataViewModel.
                return this.DataViewModel as Data.ViewModels.Sales.IReceivablesDataViewModel;
            }
        }

        #endregion
        #region Private Methods
        private void InitialiseFilterItems()
        {            
            // Values are set before the handlers are attached, so these assignments can't reach
            // them and write back into the provider.
            if (this.ReceivablesDVM != null)
            {
                this.cardsSelControl.PreSelectedIds = ReceivablesDVM.FilterPropertyProvider.CardFilters;
                this.txtIdentifier.Text = ReceivablesDVM.FilterPropertyProvider.Identifier;
            }

            // bind event
            this.cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            this.cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;

            this.txtIdentifier.TextChanged += new TextChangedEventHandler(IdentifierChanged);
        }


        #region Events

        void cardsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            if (this.ReceivablesDVM != null)
            {
                // The stored card filters become the control's full current selection.
                this.ReceivablesDVM.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.ReceivablesDVM != null)
            {                
                // The stored card filters are restored as the preselection before browsing, so the
                // control starts from the provider's state.
                this.cardsSelControl.PreSelectedIds = ReceivablesDVM.FilterPropertyProvider.CardFilters;
            }
        }

        /// <summary>
        /// Unlike the other handlers this has no null check on ReceivablesDVM.
        /// </summary>
        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            // This runs on every text change, so Identifier follows each keystroke.
            this.ReceivablesDVM.FilterPropertyProvider.Identifier = this.txtIdentifier.Text;
        }
        #endregion
        

        #endregion

        #region overrides
        public override void OnFiltersReset()
        {
            this.cardsSelControl.ResetControl();
            // When the text was not already empty, this raises TextChanged, so IdentifierChanged
            // also empties the provider's Identifier.
            this.txtIdentifier.Text = string.Empty;
        }
        #endregion
    }
}
