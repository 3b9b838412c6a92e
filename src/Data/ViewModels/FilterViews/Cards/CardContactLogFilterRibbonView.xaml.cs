/*
 * Filter ribbon for a card contact log report, made of an identifier box and a card selection
 * control. Each handler copies its control's value straight into the view model's FilterProperties
 * (txtIdentifier and CardFilers). Unlike the address ribbon, it has no suppression flag and does
 * not validate the identifier text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    public partial class CardContactLogFilterRibbonView
    {
        #region Declarations

        private const string ALL = "All";
        private const string SELECTED = "Selected";

        #endregion Declarations

        #region Contructor
        public CardContactLogFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// The view model is stored before InitialiseFilterItems, which reads it to restore the
        /// saved identifier. Because TextChanged is attached first, that restore also writes the
        /// same value back.
        /// </summary>
        public CardContactLogFilterRibbonView(CardContactLogDataViewModel dataViewModel)
            : base(dataViewModel)
        {
            this.InitializeComponent();
            this.ContactLogDataViewModel = dataViewModel;
            this.InitialiseFilterItems();
        }

        #endregion Contructor

        #region Properties
        private CardContactLogDataViewModel ContactLogDataViewModel { get; set; }

        #endregion Properties

        #region Events

        private void InitialiseFilterItems()
        {
            this.cardsSelControl.ResetControl();
            this.cardsSelControl.EntitySelectionBrowseButtonClicked += this.cardsSelControl_EntitySelectionBrowseButtonClicked;
            this.cardsSelControl.EntitySelectionChanged += this.cardsSelControl_EntitySelectionChanged;

            this.txtIdentifier.MaxLength = 10;
            this.txtIdentifier.TextChanged += this.txtIdentifier_TextChanged;
            if (this.ContactLogDataViewModel != null)
                this.txtIdentifier.Text = this.ContactLogDataViewModel.FilterProperties.txtIdentifier;

        }
        
        private void txtIdentifier_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.ContactLogDataViewModel.FilterProperties.txtIdentifier = this.txtIdentifier.Text;

        }
        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            this.ContactLogDataViewModel.FilterProperties.CardFilers = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Reopening the browse dialog preselects the Ids already held in CardFilers.
        /// </summary>
        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            this.cardsSelControl.PreSelectedIds = this.ContactLogDataViewModel.FilterProperties.CardFilers;
        }

        #endregion Event Handlers

        #region Overrides
        private IEnumerable<int> SelectedCardIds { get; set; }

        /// <summary>
        /// Clearing the text raises TextChanged, which stores an empty identifier in
        /// FilterProperties. SelectedCardIds is assigned only here.
        /// </summary>
        public override void OnFiltersReset()
        {
            this.cardsSelControl.ResetControl();
            this.SelectedCardIds = null;
            this.txtIdentifier.Text = string.Empty;
        }

        #endregion
    }
}
