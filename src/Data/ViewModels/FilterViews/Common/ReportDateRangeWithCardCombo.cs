using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Date-range filter panel with one card combo. It adds SELECTEDCARDS and SHOWINACTIVECARDS to
    /// the date parameters. Without a combo (null control) it is a plain date-range panel.
    /// </summary>
    public class ReportDateRangeWithCardCombo : ReportDateRangeWithComboPreFilterBase
    {
        private IEnumerable<int> _selectedCards = Enumerable.Empty<int>();
        private bool _showInactiveCards = true;
        private readonly ISelectionControl _cmbCards;

        public ReportDateRangeWithCardCombo(IReportDataViewModel reportDataViewModel, ISelectionControl control, string label, bool selectedValueNullable)
            : base(reportDataViewModel)
        {
            _cmbCards = control;
            if (_cmbCards == null)
            {
                return;
            }

            _cmbCards.IsSelectedValueNullable = selectedValueNullable;
            AddComboSet(label, _cmbCards, DefaultFilterProperties.DefaultWideComboWidth);
            _cmbCards.EntitySelectionBrowseButtonClicked += OnCmbCardsBrowseButtonClicked;
            _cmbCards.EntitySelectionChanged += OnCmbCardsEntitySelectionChanged;
        }

        public IEnumerable<int> SelectedCards
        {
            get { return _selectedCards; }
        }

        public bool ShowInactiveCards
        {
            get { return _showInactiveCards; }
        }

        /// <summary>
        /// Date defaults are restored by the base; the card selection is cleared and inactive
        /// cards are shown again.
        /// </summary>
        public override bool ResetFilters()
        {
            base.ResetFilters();
            _selectedCards = Enumerable.Empty<int>();
            _showInactiveCards = true;
            return true;
        }

        public override RFDataParameterCollection GetReportParams()
        {
            base.GetReportParams();
            if (!HasError && _cmbCards != null)
            {
                // An empty card selection is sent as null, which means all cards.
                DataViewModel.SetReportParameter("SELECTEDCARDS", SelectedCards != null && SelectedCards.Any() ? SelectedCards : null);
                DataViewModel.SetReportParameter("SHOWINACTIVECARDS", ShowInactiveCards);
            }

            return DataViewModel.DataParameters;
        }

        private void OnCmbCardsBrowseButtonClicked(object sender, EventArgs e)
        {
            _cmbCards.PreSelectedIds = SelectedCards;
        }

        private void OnCmbCardsEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            HasError = false;
            _selectedCards = args.EntitySelection.SelectionType ==
                             EntitySelectionType.None ? Enumerable.Empty<int>() : args.EntitySelection.SelectedEntityIds;
            // A null value means inactive cards are shown.
            _showInactiveCards = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault(true);
        }
    }
}
