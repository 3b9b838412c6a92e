/*
 * Configures a card summary list report. It decides which cells are clickable, opens the clicked
 * card in the card window, and titles the three custom list and three custom field columns for the
 * card type chosen in the filter. Two dictionaries translate the selected CardType into the list
 * and field kinds used to look up those labels. _selectedColumnNames decides whether a drilldown
 * lands on the custom fields page or on the details page. OnReportDrilldown uses
 * IsCellDrilldownEnable to skip empty cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
    /// <summary>
    /// Interaction logic for CardSummaryListView.xaml
    /// </summary>
    [Serializable]
    public partial class CardSummaryListView : ReportView
    {
        /// <summary>
        /// Maps each of the four concrete card types to the custom list kind whose labels head the
        /// customList columns. CardType.All is absent because SetBaseReportFields handles it before
        /// any lookup.
        /// </summary>
        private readonly Dictionary<CardType, CustomListType> _customListTypeMapping = new Dictionary<CardType, CustomListType>
        {
            { CardType.Company, CustomListType.Company },
            { CardType.Individual, CustomListType.Individual },
            { CardType.Prospect, CustomListType.Prospect },
            { CardType.Referral, CustomListType.Referral }
        };

        /// <summary>
        /// The same mapping, used for the custom field labels that head the customField columns.
        /// </summary>
        private readonly Dictionary<CardType, CustomFieldType> _customFieldTypeMapping = new Dictionary<CardType, CustomFieldType>
        {
            { CardType.Company, CustomFieldType.Company },
            { CardType.Individual, CustomFieldType.Individual },
            { CardType.Prospect, CustomFieldType.Prospect },
            { CardType.Referral, CustomFieldType.Referral }
        };

        public CardSummaryListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only RFCardDataModel rows are clickable. CurrentBalance always is, the other listed
        /// columns only when their text is non-empty, and any other column never is.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFCardDataModel details = dataModel as RFCardDataModel;

            if (details == null)
                return false;

            switch (columnName)
            {
                case "CardName":
                    return !string.IsNullOrEmpty(details.CardName);
                case "Phone":
                    return !string.IsNullOrEmpty(details.Phone);
                case "CrdTypeActualValue":
                    return !string.IsNullOrEmpty(details.CrdTypeActualValue);
                case "CurrentBalance":
                    return true;
                case "Identifier":
                    return !string.IsNullOrEmpty(details.Identifier);
                case "StatusText":
                    return !string.IsNullOrEmpty(details.StatusText);
                case "CardID":
                    return !string.IsNullOrEmpty(details.CardID);
                case "CustomListValue1":
                    return !string.IsNullOrEmpty(details.CustomListValue1);
                case "CustomListValue2":
                    return !string.IsNullOrEmpty(details.CustomListValue2);
                case "CustomListValue3":
                    return !string.IsNullOrEmpty(details.CustomListValue3);
                case "CustomField1":
                    return !string.IsNullOrEmpty(details.CustomField1);
                case "CustomField2":
                    return !string.IsNullOrEmpty(details.CustomField2);
                case "CustomField3":
                    return !string.IsNullOrEmpty(details.CustomField3);
                default:
                    return false;
            }
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord || !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
                return;

            RFCardDataModel dataModel;
            string columnName;

            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel) || !IsCellDrilldownEnable(columnName, dataModel))
                return;

            // The first view parameter is the card type. The second picks the custom fields page
            // when the column is in _selectedColumnNames, such as CustomField2 or Identifier, and
            // the details page for CardName, Phone and the rest.
            var viewParameters = new object[]{dataModel.CrdType, _selectedColumnNames.Contains(columnName) ? CardDetailType.CustomFields : CardDetailType.Details};
            RFDataViewModelFactory.ShowUIWindow(UIViewType.CardClass, dataModel.GetType(), dataModel.Id, EditMode.Update, viewParameters);
        }

        protected override void SetBaseReportFields()
        {
            // Headers are set only when the view model is a CardListSummaryDataViewModel.
            if (!(base.DataViewModel is CardListSummaryDataViewModel))
                return;

            var viewModel = (CardListSummaryDataViewModel)base.DataViewModel;
            var selectedCrdType = viewModel.FilterProperties.SelectedCardType;
            // With all card types selected there is no single label set, so generic numbered
            // headers are used and no dictionary lookup happens.
            if (selectedCrdType == CardType.All)
            {
                customList1.Header = @"Custom List No. 1";
                customList2.Header = @"Custom List No. 2";
                customList3.Header = @"Custom List No. 3";
                customField1.Header = @"Custom Field No. 1";
                customField2.Header = @"Custom Field No. 2";
                customField3.Header = @"Custom Field No. 3";
                return;
            }

            // Labels are read by position 0 to 2 for the mapped list kind, and the dictionary
            // indexer needs selectedCrdType to be one of the four mapped keys. If
            // CustomListDataModel is null, the list headers stay as they were.
            if (viewModel.CustomListDataModel !=null)
            {
                customList1.Header = viewModel.CustomListDataModel.GetLabel(_customListTypeMapping[selectedCrdType], 0);
                customList2.Header = viewModel.CustomListDataModel.GetLabel(_customListTypeMapping[selectedCrdType], 1);
                customList3.Header = viewModel.CustomListDataModel.GetLabel(_customListTypeMapping[selectedCrdType], 2);
            }

            // A missing CustomFieldDataModel leaves the custom field headers unchanged, regardless
            // of whether the list headers above were set.
            if (viewModel.CustomFieldDataModel == null)
                return;
            customField1.Header = viewModel.CustomFieldDataModel.GetLabel(_customFieldTypeMapping[selectedCrdType], 0);
            customField2.Header = viewModel.CustomFieldDataModel.GetLabel(_customFieldTypeMapping[selectedCrdType], 1);
            customField3.Header = viewModel.CustomFieldDataModel.GetLabel(_customFieldTypeMapping[selectedCrdType], 2);
        }

        /// <summary>
        /// Columns whose drilldown opens the card's custom fields page instead of its details page;
        /// Identifier is included along with the six custom columns. As an instance field
        /// initializer it runs before the constructor body, so it is filled before any drilldown
        /// reads it.
        /// </summary>
        private readonly string[] _selectedColumnNames = new[] 
        {
            "Identifier", 
            "CustomListValue1",
            "CustomListValue2",
            "CustomListValue3",
            "CustomField1",
            "CustomField2",
            "CustomField3"
        };
    }
}
