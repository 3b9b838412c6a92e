/*
 * Holds behaviour shared by payables report view models. It resets filters and exposes the
 * concrete filter and view-property objects through the report base's generic properties. It also
 * looks up custom list and field captions for supplier cards and routes a drill-down on a grid
 * cell to the matching window. Derived reports supply FilterPropertyProvider and
 * DataViewProperties, and the base properties forward to them. The view-properties base keeps the
 * footer-total switch, which its ResetFilters turns off.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using System;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Commands;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.UI.API.Base;
    using VALNEVIK.Huxley.UI.API.Enums;

    public abstract class PayablesBaseDataViewModel<DM> : ReportDataViewModel<DM>, IPayablesDataViewModel
        where DM : RFPayablesBaseDataModel
    {
        public const string HIDE_FOOTER_TOTAL = "HideFooterTotal";

        public abstract IPayablesBaseFilterProperties FilterPropertyProvider { get; }
        public abstract PayablesBaseDataViewProperties<DM> DataViewProperties { get; }

        public PayablesBaseDataViewModel(
            IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool _ = this.PresumeReportIsSampling;
        }

        /// <summary>
        /// Clears the report's own filter properties before the base reset runs.
        /// </summary>
        public override void ResetFilters()
        {
            this.FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>
        /// The as-cast yields null when the provider isn't a ReportFilterProperties&lt;DM&gt;.
        /// </summary>
        public override ReportFilterProperties<DM> BaseFilterProperties => this.FilterPropertyProvider as ReportFilterProperties<DM>;

        /// <summary>
        /// Caption lookups use the payables cards label set, indexed by the caller's list or field
        /// number.
        /// </summary>
        public string GetCustomListTitle(int customListIndex)
        {
            return RFDataViewModelFactory.GetCustomLabel(CustomLabelsUsage.PayablesCards, customListIndex).ListName;
        }

        public string GetCustomFieldTitle(int fieldIndex)
        {
            return RFDataViewModelFactory.GetCustomFieldLabel(CustomLabelsUsage.PayablesCards, fieldIndex);
        }

        public override ReportDataViewProperties<DM> BaseDataViewProperties => this.DataViewProperties;

        /// <summary>
        /// Routes by column name. Custom list and field columns open the card's other-details page,
        /// and statistics columns open its statistics page. Amount and period columns open the
        /// payables analysis for the card, and the last purchase or payment identifier opens that
        /// business event. Any other name, null included, opens the general card page. For example,
        /// a click on Period3Originating opens the analysis window for dataModel.CardId.
        /// </summary>
        public void DrillDown(string fieldName, RFPayablesAgeingSummaryDataModel dataModel)
        {
            switch (fieldName)
            {
                case "CustomList1":
                case "CustomList2":
                case "CustomList3":
                case "CustomField1":
                case "CustomField2":
                case "CustomField3":
                    ShowCardsWindow(dataModel, CardDetailType.OtherDetails);
                    break;
                case "AvgDaysToPay":
                case "SupplierSince":
                case "LastPurchaseDate":
                case "LastPaymentDate":
                case "HighestBillAmount":
                case "HighestPayablesBalance":
                    ShowCardsWindow(dataModel, CardDetailType.Statistics);
                    break;
                case "TotalAmountDue":
                case "TotalAmountDueOriginating":
                case "Period1":
                case "Period2":
                case "Period3":
                case "Period4":
                case "Period1Originating":
                case "Period2Originating":
                case "Period3Originating":
                case "Period4Originating":
                    new ShowPayableAnalysisWindowCommand(dataModel.CardId).Execute();
                    break;
                case "LastPurchaseIdentifier":
                    VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.LastPurchaseId);
                    break;
                case "LastPaymentIdentifier":
                    VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.LastPaymentId);
                    break;
                default:
                    ShowCardsWindow(dataModel, CardDetailType.General);
                    break;
            }
        }

        /// <summary>
        /// Opens the supplier card read-only, passing the row's runtime type, its card id and the
        /// page to show.
        /// </summary>
        private static void ShowCardsWindow(RFPayablesAgeingSummaryDataModel dataRecord, CardDetailType carddetailsType)
        {
            var cardUid = dataRecord.CardId;

            Type dataModelType = dataRecord.GetType();
            object[] @params = { CardType.Supplier, carddetailsType };
            RFDataViewModelFactory.ShowUIWindow(UIViewType.CardDetails, dataModelType, cardUid, EditMode.Read, @params);
        }

        public VALNEVIK.Huxley.API.Entities.ICurrencyFormat LocalCurrencyFormat => RFDataViewModelFactory.LocalCurrencyFormat;
    }

    [Serializable]
    public abstract class PayablesBaseDataViewProperties<DM> : ReportDataViewProperties<DM>
        where DM : class, IRFDataModel
    {
        private bool _hideFooterTotal;

        /// <summary>
        /// Only the footer-total switch belongs to these properties, so reset just turns it back
        /// off.
        /// </summary>
        public override void ResetFilters()
        {
            HideFooterTotal = false;
        }

        public bool HideFooterTotal
        {
            get { return _hideFooterTotal; }
            // Assigns only when the value changes, and no change notification is raised here.
            set
            {
                if (_hideFooterTotal != value)
                {
                    _hideFooterTotal = value;
                }
            }
        }
    }
}
