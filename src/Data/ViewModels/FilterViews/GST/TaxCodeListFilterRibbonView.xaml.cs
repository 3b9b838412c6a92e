/*
 * Keeps a tax-type combo and a tax code selection control in step with the view model's
 * FilterProperties.TaxType and TaxCodes for a tax code list report. The constructor fills the
 * combo with an "All" item keyed -2 plus the localised tax code types, selects the type already
 * stored in the filter, and wires the selection control. Choosing a type stores it, fills TaxCodes
 * with every code id of that type, and limits the picker through a TAXTYPE parameter. Choosing
 * "All" clears both.
 */
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Views.Components;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.API.Entities;
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Interaction logic for TaxCodeListFilterRibbonView.xaml
    /// </summary>
    public partial class TaxCodeListFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// True only while the constructor runs, so cmbFilterByLevel_SelectionChanged ignores
        /// selection changes raised during setup.
        /// </summary>
        private readonly bool _initialising;

        /// <summary>
        /// Passes a null view model, so DataViewModel is null and every view-model step in the
        /// constructor is skipped.
        /// </summary>
        public TaxCodeListFilterRibbonView()
            : this(null)
        {

        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Each label is overwritten only when localised text is found, with a colon appended;
            // otherwise the XAML text stays.
            string buttonText = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Filter_TaxCodes_Text");

            if (!string.IsNullOrEmpty(buttonText))
            {
                lblTaxCodes.Text = buttonText + ":";
            }

            string typeLabelText = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Filter_TaxType_Text");

            if (!string.IsNullOrEmpty(typeLabelText))
            {
                lblTaxType.Text = typeLabelText + ":";
            }
        }

        /// <summary>
        /// Null when no view model was given or when it is not a TaxCodeListDataViewModel.
        /// </summary>
        public TaxCodeListDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as TaxCodeListDataViewModel;
            }
        }

        public TaxCodeListFilterRibbonView(IReportDataViewModel taxCodeDataViewModel)
            : base(taxCodeDataViewModel)
        {
            _initialising = true;

            InitializeComponent();

            // The -2 key marks "All"; the combo handler and OnFiltersReset look the item up by
            // this key. "All" stays selected when TaxType is unset or matches no combo item.
            ReportFilterComboItem defaultItem = new ReportFilterComboItem { Key = -2, Value = "All" };
            cmbFilterByCode.Items.Add(defaultItem);

            // Get all tax code types.
            foreach (var kvp in RFTaxCodeDataModel.GetLocalisedTaxCodeTypes().Select(item => new
            {
                item,
                itemcontent = item.Value
            })
                .Select(a => new
                {
                    a,
                    exclude = a.itemcontent.Contains('?') || a.itemcontent.Contains("Unknown")
                })
                .Where(a => !a.exclude).Select(a => a.a.item))
            {
               
                // Each key is the TaxCodeType cast to int. Types whose localised text contains '?'
                // or "Unknown" were dropped above, so a stored TaxType of such a type finds no
                // item.
                cmbFilterByCode.Items.Add(new ReportFilterComboItem { Key = (int)kvp.Key, Value = kvp.Value });
            }

            if (DataViewModel != null)
            {
                // check if the filterparamater has the level 
                if (DataViewModel.FilterProperties.TaxType.HasValue)
                {
                    var level = DataViewModel.FilterProperties.TaxType.Value;

                    // find the matching item key from the combo
                    var matchingItem = cmbFilterByCode.GetItems<ReportFilterComboItem>()
                        .SingleOrDefault(ci => ci.Key == (int)level);

                    if (matchingItem != null)
                    {
                        defaultItem = matchingItem;
                    }
                }
            }

            // _initialising is still true here, so cmbFilterByLevel_SelectionChanged returns early
            // and the stored TaxCodes are not replaced.
            cmbFilterByCode.SelectedItem = defaultItem;

            InitilaiseTaxCodeSelectionControl();

            // initialisition done!!
            this._initialising = false;
        }

        /// <summary>
        /// Preselects the stored TaxCodes and subscribes to the selection control's two events;
        /// called once from the constructor.
        /// </summary>
        private void InitilaiseTaxCodeSelectionControl()
        {
            if (DataViewModel != null)
            {
                selTaxCodes.PreSelectedIds = DataViewModel.FilterProperties.TaxCodes;
            }

            selTaxCodes.EntitySelectionChanged += selTaxCodes_EntitySelectionChanged;
            selTaxCodes.EntitySelectionBrowseButtonClicked += selTaxCodes_EntitySelectionBrowseButtonClicked;
        }

        /// <summary>
        /// Re-applies the current TaxCodes as the preselection, so ids set by a tax type choice are
        /// shown when browsing.
        /// </summary>
        private void selTaxCodes_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                selTaxCodes.PreSelectedIds = DataViewModel.FilterProperties.TaxCodes;
            }
        }

        private void selTaxCodes_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel == null)
            {
                return;
            }

            // A null selection while a tax type is chosen restores every code id of that type
            // instead of clearing TaxCodes.
            if (args.EntitySelection.SelectedEntityIds == null && DataViewModel.FilterProperties.TaxType != null)
            {

                DataViewModel.FilterProperties.TaxCodes = RFDataViewModelFactory.GetTaxCodeIdsByType(DataViewModel.FilterProperties.TaxType.Value).ToList();
                return;
            }


            var selectedEntityIds = args.EntitySelection.SelectedEntityIds;

            // An "All" selection sets TaxCodes to null, meaning no code restriction. An empty
            // selection that is not "All" leaves TaxCodes unchanged.
            if (args.EntitySelection.SelectionType == EntitySelectionType.All)
            {
                DataViewModel.FilterProperties.TaxCodes = null;
                selTaxCodes.ResetControl();
            }
            else if (selectedEntityIds != null && selectedEntityIds.Count() > 0)
            {
                DataViewModel.FilterProperties.TaxCodes = selectedEntityIds;
            }
        }

        private void cmbFilterByLevel_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_initialising)
            {
                return;
            }

            if (e.AddedItems.Count == 0)
            {
                return;
            }

            var filterComboItem = e.AddedItems[0] as ReportFilterComboItem;

            if (filterComboItem == null)
            {
                return;
            }

            // The picker is reset on every real choice, so codes picked under a previous type do
            // not carry over.
            selTaxCodes.ResetControl();

            TaxCodeType taxType;

            // "All" removes both the type and code filters and lifts the TAXTYPE limit from the
            // picker.
            if (filterComboItem.Key == -2)
            {
                DataViewModel.FilterProperties.TaxType = null;
                DataViewModel.FilterProperties.TaxCodes = null;
                selTaxCodes.FilterParameters = null;
                selTaxCodes.PreSelectedIds = null;
                return;
            }

            // A chosen type is stored, its code ids are fetched once, and the same list becomes
            // both TaxCodes and the picker's preselection. The picker therefore starts with the
            // whole type selected.
            DataViewModel.FilterProperties.TaxType = (TaxCodeType)filterComboItem.Key;
            taxType = DataViewModel.FilterProperties.TaxType.Value;
            var taxcodes = RFDataViewModelFactory.GetTaxCodeIdsByType(taxType).ToList();
            DataViewModel.FilterProperties.TaxCodes = taxcodes;
            selTaxCodes.FilterParameters = new RFDataParameterCollection();
            selTaxCodes.FilterParameters.Add("TAXTYPE", (TaxCodeType)filterComboItem.Key);
            selTaxCodes.PreSelectedIds = taxcodes;
        }

        /// <summary>
        /// Reselects the item keyed -2, or sets the selection to null if none is found, and clears
        /// the tax code picker.
        /// </summary>
        public override void OnFiltersReset()
        {
            base.OnFiltersReset();

            // Resets to the "All" item (-2).
            cmbFilterByCode.SelectedItem = cmbFilterByCode.GetItems<ReportFilterComboItem>().SingleOrDefault(ci => ci.Key == -2);
            selTaxCodes.ResetControl();
        }
    }
}
