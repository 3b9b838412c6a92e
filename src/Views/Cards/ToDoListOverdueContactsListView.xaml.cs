/*
 * Report view for overdue contacts in a to-do list, which sets the report date and opens card
 * windows from drill-down. IsCellDrilldownEnable decides which cells of a
 * RFToDoListOverdueContactsDataModel record can be drilled into. OnReportDrilldown applies the
 * same rule again before opening a card window in view mode for the record. Notes footers of type
 * RFToDoListNotesFooter drill down to their own card window.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
    public partial class ToDoListOverdueContactsListView
    {
        public ToDoListOverdueContactsListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the base DataViewModel with a typed cast. It is null when the base view model is
        /// of any other type, so callers check for null.
        /// </summary>
        protected new ToDoListOverdueContactsDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as ToDoListOverdueContactsDataViewModel;
            }
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                // The report date field is set from AsOf. Nothing is set while there is no view
                // model of this type.
                SetReportDateField(DataViewModel.AsOf.Value);
            }
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Rows whose model is not a RFToDoListOverdueContactsDataModel, including null, are
            // never drillable.
            var dm = dataModel as RFToDoListOverdueContactsDataModel;
            if (dm == null)
            {
                return false;
            }
            switch (columnName)
            {
                // Card name, card type and contact date are always drillable.
                case "CardName":
                case "CardType":
                case "ContactDate":
                    return true;
                case "RecontactDate":
                    // A recontact date cell is drillable only when a date is present.
                    return dm.RecontactDate.HasValue;
                case "Contact":
                    // Contact, phone, fax and email cells are drillable only when they hold a
                    // non-empty string. For example, an empty Address2Fax cannot be drilled into.
                    return !string.IsNullOrEmpty(dm.Contact);
                case "Address1Phone1":
                    return !string.IsNullOrEmpty(dm.Address1Phone1);
                case "Address1Phone2":
                    return !string.IsNullOrEmpty(dm.Address1Phone2);
                case "Address1Phone3":
                    return !string.IsNullOrEmpty(dm.Address1Phone3);
                case "Address2Phone1":
                    return !string.IsNullOrEmpty(dm.Address2Phone1);
                case "Address2Phone2":
                    return !string.IsNullOrEmpty(dm.Address2Phone2);
                case "Address2Phone3":
                    return !string.IsNullOrEmpty(dm.Address2Phone3);
                case "Address3Phone1":
                    return !string.IsNullOrEmpty(dm.Address3Phone1);
                case "Address3Phone2":
                    return !string.IsNullOrEmpty(dm.Address3Phone2);
                case "Address3Phone3":
                    return !string.IsNullOrEmpty(dm.Address3Phone3);
                case "Address4Phone1":
                    return !string.IsNullOrEmpty(dm.Address4Phone1);
                case "Address4Phone2":
                    return !string.IsNullOrEmpty(dm.Address4Phone2);
                case "Address4Phone3":
                    return !string.IsNullOrEmpty(dm.Address4Phone3);
                case "Address5Phone1":
                    return !string.IsNullOrEmpty(dm.Address5Phone1);
                case "Address5Phone2":
                    return !string.IsNullOrEmpty(dm.Address5Phone2);
                case "Address5Phone3":
                    return !string.IsNullOrEmpty(dm.Address5Phone3);
                case "Address1Fax":
                    return !string.IsNullOrEmpty(dm.Address1Fax);
                case "Address2Fax":
                    return !string.IsNullOrEmpty(dm.Address2Fax);
                case "Address3Fax":
                    return !string.IsNullOrEmpty(dm.Address3Fax);
                case "Address4Fax":
                    return !string.IsNullOrEmpty(dm.Address4Fax);
                case "Address5Fax":
                    return !string.IsNullOrEmpty(dm.Address5Fax);
                case "Address1Email":
                    return !string.IsNullOrEmpty(dm.Address1Email);
                case "Address2Email":
                    return !string.IsNullOrEmpty(dm.Address2Email);
                case "Address3Email":
                    return !string.IsNullOrEmpty(dm.Address3Email);
                case "Address4Email":
                    return !string.IsNullOrEmpty(dm.Address4Email);
                case "Address5Email":
                    return !string.IsNullOrEmpty(dm.Address5Email);

            }

            // Any column name not listed above returns false.
            return false;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drill-downs carrying record event arguments are handled. Other
            // drill-down kinds are ignored here.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && (drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                RFToDoListOverdueContactsDataModel dataModel;
                string cellName = string.Empty;
                // Returns early when the cell name and record cannot be extracted from the event.
                if (!this.GetDrilldownCellDetails<RFToDoListOverdueContactsDataModel>(drillDownArgs, out cellName, out dataModel))
                    return;
                // The same rule that decides drillable cells is applied again, so a drill-down on
                // a non-drillable cell opens nothing.
                if (!IsCellDrilldownEnable(cellName, dataModel))
                {
                    return;
                }

                const UIViewType windowType = UIViewType.Card;
                // The record's runtime type, its Id and CardRecID select which card window opens,
                // always in view mode.
                Type dataModelType = dataModel.GetType();
                RFDataViewModelFactory.ShowUIWindow(windowType, dataModelType, dataModel.Id, EditMode.View,
                                                    dataModel.CardRecID);
            }
        }

        internal override void OnReportFooterDrilldown(ReportGroupFooterDrilldownEventArgs drillDownArgs)
        {
            // Only a footer text element whose group item is a notes footer opens a window.
            if (drillDownArgs.TextBlockExObject == null || !(drillDownArgs.GroupByItem is RFToDoListNotesFooter))
            {
                return;
            }

            var footer = (RFToDoListNotesFooter)drillDownArgs.GroupByItem;

            const UIViewType windowType = UIViewType.Card;
            Type dataModelType = footer.GetType();
            // The footer itself supplies the type, Id and CardRecID of the card to open.
            RFDataViewModelFactory.ShowUIWindow(windowType, dataModelType, footer.Id, EditMode.View, footer.CardRecID);
        }
    }
}
