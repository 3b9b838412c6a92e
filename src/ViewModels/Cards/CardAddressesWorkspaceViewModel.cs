/*
 * Relabels the custom list and custom field columns of an address-list report to match the
 * selected card type. When the view loads, it records each such column's header, keyed by the
 * number that follows the prefix in its binding path. When the data view model raises a card-type
 * change, each column gets either that recorded default (for Undefined) or a label looked up for
 * the new card type. Defaults exist only after the view's Loaded event has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Cards
{
    /// <summary>
    /// Workspace view model for a Card Address List report
    /// </summary>
    public class CardAddressesWorkspaceViewModel : ReportWorkspaceViewModelBase<CardAddressesView, CardAddressesDataViewModel>
    {
        /// <summary>
        /// A binding path starting with this prefix and followed by a number marks a custom list
        /// column; "CustomList3" gives key 3.
        /// </summary>
        private const string CustomListValuePrefix = "CustomList";
        /// <summary>
        /// A binding path starting with this prefix and followed by a number marks a custom field
        /// column, keyed the same way.
        /// </summary>
        private const string CustomFieldPrefix = "CustomField";
        /// <summary>
        /// Holds the original custom list headers by column number, filled on first load so that
        /// choosing Undefined can restore them.
        /// </summary>
        private Dictionary<int, string> DefaultCustomHeaders = new Dictionary<int, string>();
        /// <summary>
        /// Holds the original custom field headers by column number, used the same way for custom
        /// field columns.
        /// </summary>
        private Dictionary<int, string> DefaultCustomHdrsField = new Dictionary<int, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CardAddressesWorkspaceViewModel" /> class.
        /// </summary>
        public CardAddressesWorkspaceViewModel()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CardAddressesWorkspaceViewModel" /> class.
        /// </summary>
        /// <param name="context">RF Service Context</param>
        /// <param name="dataParameters">Data Viewmodel Parameters</param>
        public CardAddressesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
            // The defaults are captured when the view loads, while the headers are relabelled on
            // each card type event from the data view model.
            this.ReportView.Loaded += this.ReportView_Loaded;
            this.DataViewModel.CardTypeChanged += OnCardTypeChanged;
        }

        private void ReportView_Loaded(object sender, RoutedEventArgs e)
        {
            // The Count check stops a repeated Loaded event from adding the same keys again, which
            // Dictionary.Add would reject with an exception. It also means the defaults come only
            // from the first load.
            if (DefaultCustomHeaders.Count == 0)
            {
                foreach (ReportColumn col in ReportView.Columns.Where(i => i.BindingPathName != null && i.BindingPathName.StartsWith(CustomListValuePrefix)))
                {
                    // The text after the prefix is the column number; a suffix that is not an
                    // integer fails TryParse and the column is skipped.
                    var strIndex = col.BindingPathName.Substring(CustomListValuePrefix.Length);
                    int loc = -1;
                    if (strIndex != null && int.TryParse(strIndex, out loc))
                        DefaultCustomHeaders.Add(loc, col.Header.ToString());
                }
            }

            if (DefaultCustomHdrsField.Count == 0)
            {
                foreach (ReportColumn col in ReportView.Columns.Where(i => i.BindingPathName != null && i.BindingPathName.StartsWith(CustomFieldPrefix)))
                {
                    var strIndex = col.BindingPathName.Substring(CustomFieldPrefix.Length);
                    int loc = -1;
                    if (strIndex != null && int.TryParse(strIndex, out loc))
                        DefaultCustomHdrsField.Add(loc, col.Header.ToString());
                }
            }            
        }

        void OnCardTypeChanged(object sender, CardTypeChangedEventArgs e)
        {
            //Custom list
            foreach (ReportColumn col in ReportView.Columns.Where(i => i.BindingPathName != null && i.BindingPathName.StartsWith(CustomListValuePrefix)))
            {
                var strIndex = col.BindingPathName.Substring(CustomListValuePrefix.Length);
                int loc = -1;
                if (strIndex != null && int.TryParse(strIndex, out loc))
                {
                    string colHeader = null;
                    // Undefined restores the header recorded on load rather than looking up a
                    // label.
                    if (e.NewValue == CardType.Undefined)
                    {
                        colHeader = DefaultCustomHeaders[loc];
                    }
                    else
                    {
                        // The label index is zero-based, so the suffix is decremented first:
                        // "CustomList1" asks for label 0 of the new card type.
                        var cl = DataModelsService.RFDataViewModelFactory.GetCustomLabel(e.NewValue, --loc);
                        if (cl != null)
                        {
                            colHeader = cl.ListName;
                        }
                    }
                    // When no label is found, colHeader stays null, so the column is left with no
                    // header text.
                    col.Header = colHeader;
                }
            }

            // Custom field columns follow the same steps, except that the lookup returns the label
            // string itself.
            foreach (ReportColumn col in ReportView.Columns.Where(i => i.BindingPathName != null && i.BindingPathName.StartsWith(CustomFieldPrefix)))
            {
                var strIndex = col.BindingPathName.Substring(CustomFieldPrefix.Length);
                int loc = -1;
                if (strIndex != null && int.TryParse(strIndex, out loc))
                {
                    string colHeader = null;
                    if (e.NewValue == CardType.Undefined)
                    {
                        colHeader = DefaultCustomHdrsField[loc];
                    }
                    else
                    {
                        // The index is decremented here as well, so "CustomField2" looks up label
                        // 1.
                        var clf = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(e.NewValue, --loc);
                        if (clf != null)
                        {
                            colHeader = clf;
                        }
                    }
                    col.Header = colHeader;
                }
            }
        }

        /// <summary>
        /// Overridden property to gets the name of this report.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Address List";
            }
        }

        /// <summary>
        /// Overridden property to gets the description of this report.
        /// </summary>
        public override string Description
        {
            get
            {
                return "Lists card name, contact name, address, and phone number for selected card(s).";
            }
        }
    }
}
