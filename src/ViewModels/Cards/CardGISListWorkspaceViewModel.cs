/*
 * Relabels the custom list and custom field columns of the GIS card report each time the data view
 * model raises CardTypeChanged, which the constructor subscribes to. The handler scans the view's
 * columns whose binding path starts with one of two prefixes and parses the number after the
 * prefix. The first time it sees a column, it records that column's header. For Customer it puts
 * the recorded header back; for any other card type it asks RFDataViewModelFactory for a label for
 * that type. Each column group keeps its recorded headers in its own dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Cards
{
    public class CardGISListWorkspaceViewModel : ReportWorkspaceViewModelBase<Views.Cards.CardGISListView,
                                           Data.ViewModels.Cards.GISCardListDataViewModel>
    {
        /// <summary>
        /// Keyed by the number parsed from a CustomListValue binding path. Each entry is written
        /// only the first time its column is seen, so it keeps the header from before any
        /// relabelling.
        /// </summary>
        private Dictionary<int, string> DefaultCustomHeaders = new Dictionary<int, string>();
        private Dictionary<int, string> DefaultCustomHdrsField = new Dictionary<int, string>();

        private const string CustomListValuePrefix = "CustomListValue";
        private const string CustomFieldPrefix = "CustomField";

        public CardGISListWorkspaceViewModel()
            : this(null, null)
        {
        }

        public CardGISListWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
            // The handler runs on every later card type change, so headers follow the selected
            // type from then on.
            DataViewModel.CardTypeChanged += OnCardTypeChanged;
        }

        private void OnCardTypeChanged(object sender, CardTypeChangedEventArgs e)
        {
            var columnHeaders = ReportView.Columns.Where(i => i.BindingPathName != null && i.BindingPathName.StartsWith(CustomListValuePrefix));

            foreach (var columnHeader in columnHeaders)
            {
                // For example, "CustomListValue3" yields "3". A suffix that is not an integer
                // fails TryParse, and that column keeps its current header.
                var id = columnHeader.BindingPathName.Substring(CustomListValuePrefix.Length);
                var customFieldId = -1;

                if (id != null && int.TryParse(id, out customFieldId))
                {
                    string defaultName = null;

                    // Capturing only on first encounter keeps the recorded header from being
                    // replaced by a label this handler set earlier.
                    if (!DefaultCustomHeaders.ContainsKey(customFieldId))
                    {
                        DefaultCustomHeaders[customFieldId] = columnHeader.Header == null ? null : columnHeader.Header.ToString();
                    }

                    if (e.NewValue == CardType.Customer)
                    {
                        // Customer headers are read from this dictionary, which holds each
                        // column's header as it was before the first card type change.
                        defaultName = DefaultCustomHeaders[customFieldId];
                    }
                    else
                    {
                        // The factory is queried with the suffix minus one, so "CustomListValue3"
                        // looks up 2.
                        customFieldId -= 1;
                        var item = (RFDataViewModelFactory.GetCustomLabel(e.NewValue, customFieldId));
                        // When the factory has no label, defaultName stays null and the column's
                        // header is set to null.
                        if (item != null)
                        {
                            defaultName = item.ListName;
                        }
                    }

                    columnHeader.Header = defaultName;
                }
            }

            // The CustomField columns go through the same capture, restore and lookup steps with
            // their own dictionary. CustomListValue paths never match this prefix, so no column is
            // handled twice.
            columnHeaders = ReportView.Columns.Where(i => i.BindingPathName != null && i.BindingPathName.StartsWith(CustomFieldPrefix));

            foreach (var columnHeader in columnHeaders)
            {
                var id = columnHeader.BindingPathName.Substring(CustomFieldPrefix.Length);
                var customFieldId = -1;
                if (id != null && int.TryParse(id, out customFieldId))
                {
                    string defaultName = null;

                    if (!DefaultCustomHdrsField.ContainsKey(customFieldId))
                    {
                        DefaultCustomHdrsField[customFieldId] = columnHeader.Header == null ? null : columnHeader.Header.ToString();
                    }

                    if (e.NewValue == CardType.Customer)
                    {
                        defaultName = DefaultCustomHdrsField[customFieldId];
                    }
                    else
                    {
                        customFieldId -= 1;
                        // Unlike the list lookup, this call returns the label string itself rather
                        // than an item with a ListName.
                        var item = RFDataViewModelFactory.GetCustomFieldLabel(e.NewValue, customFieldId);
                        if (item != null)
                        {
                            defaultName = item;
                        }
                    }

                    columnHeader.Header = defaultName;
                }
            }
        }

        /// <summary>
        /// Name and Description are fixed text and do not depend on the card type or the
        /// parameters.
        /// </summary>
        public override string Name
        {
            get { return "GIS Card File"; }
        }

        public override string Description
        {
            get { return "Provides information from the card file. This report is designed to be saved to disk only, for import into a GIS."; }
        }
    }
}
