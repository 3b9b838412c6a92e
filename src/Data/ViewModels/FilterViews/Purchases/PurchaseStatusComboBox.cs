/*
 * Offers a ribbon combo box for choosing a purchase report status. Each entry is a
 * PurchaseStatusFilterItem that pairs a PurchaseReportStatus with its localised text. When the
 * control is initialised it fills itself from a status-to-text map and selects All. The
 * SelectedValue dependency property and the selected item are kept in step both ways: a user
 * selection writes the item's status to the property, and a property change selects the item with
 * that status. The SelectedValue getter reads the selected item rather than the stored property
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    #region Purchase status filter

    #region PurchaseStatusFilterItem

    /// <summary>
    /// One row of the status list; the combo box holds these objects as its items.
    /// </summary>
    public class PurchaseStatusFilterItem
    {
        #region Public members

        public PurchaseReportStatus Status;
        public string Description;

        #endregion

        #region overrides

        public override string ToString()
        {
            // Returning the description lets a text rendering of the item show the localised name
            // instead of the type name.
            return Description;
        }

        #endregion
    }

    #endregion


    /// <summary>
    /// Status Combobox for Purchases Status
    /// </summary>
    public class PurchaseStatusComboBox : RFRibbonComboBox
    {
        #region fields

        /// <summary>
        /// The Dictionary linking the PurchaseReportStatus enumeration with its localised description.
        /// </summary>
        private readonly Dictionary<PurchaseReportStatus, string> _purchaseReportStatusMap = new Dictionary
            <PurchaseReportStatus, string>
        {
            {PurchaseReportStatus.Outstanding, RFLocalisationUtil.GetRFLocalisedText(PurchaseReportStatus.Outstanding)},
            {
                PurchaseReportStatus.PartiallyPaid,
                RFLocalisationUtil.GetRFLocalisedText(PurchaseReportStatus.PartiallyPaid)
            },
            {PurchaseReportStatus.Closed, RFLocalisationUtil.GetRFLocalisedText(PurchaseReportStatus.Closed)},
            {PurchaseReportStatus.All, RFLocalisationUtil.GetRFLocalisedText(PurchaseReportStatus.All)},
            {
                PurchaseReportStatus.Orders,
                RFLocalisationUtil.GetRFLocalisedText("Report_Enum_PurchaseReportStatus_Orders")
            },
            {
                PurchaseReportStatus.Quotes,
                RFLocalisationUtil.GetRFLocalisedText("Report_Enum_PurchaseReportStatus_Quotes")
            },
            {PurchaseReportStatus.CurrentTransactions, RFLocalisationUtil.GetRFLocalisedText(PurchaseReportStatus.CurrentTransactions)}
            
        };

        #endregion

        /// <summary>
        /// Gets or sets the selected purchase status
        /// </summary>
        public PurchaseReportStatus SelectedValue
        {
            get
            {
                PurchaseStatusFilterItem selectedStatus = GetSelectedItem<PurchaseStatusFilterItem>();
                // When no status item comes back, for example with nothing selected, the getter
                // reports All.
                if (selectedStatus != null)
                    return selectedStatus.Status;
                else
                    return PurchaseReportStatus.All;
            }
            set
            {
                // The setter goes through the dependency property so its change callback moves the
                // selection to the matching item.
                SetValue(SelectedValueProperty, value);
            }
        }

        #region Initialisation

        /// <summary>
        /// Overrides OnInitialized method to get the combobox displayed properly
        /// with current default display status filter item All displayed as selected
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            
            PurchaseStatusFilterItem selectedFilterItem = null;
            // Each map entry becomes one item, seven in all.
            foreach (KeyValuePair<PurchaseReportStatus, string> kvp in _purchaseReportStatusMap)
            {
                PurchaseStatusFilterItem item = new PurchaseStatusFilterItem { Description = kvp.Value, Status = kvp.Key };
                this.Items.Add(item);

                // Remembers the All item so it can be shown as the default selection, matching the
                // property's default of All.
                if (kvp.Key == PurchaseReportStatus.All)
                {
                    selectedFilterItem = item;
                }
            }

            if (selectedFilterItem != null)
            {
                this.SelectedItem = selectedFilterItem;
            }

            // If new item selected by the user, update the selected value
            this.SelectionChanged += (o, e1) =>
                                         {
                                             // The handler is attached only after the default
                                             // selection is made, so selecting All at start-up
                                             // does not run it.
                                             if (this.SelectedItem is PurchaseStatusFilterItem)
                                             {
                                                 // For example, picking Closed while the property
                                                 // holds All sets it to Closed; the callback then
                                                 // finds the Closed item, which is already selected,
                                                 // so the selection stays as it is.
                                                 SelectedValue = ((PurchaseStatusFilterItem) this.SelectedItem).Status;
                                             }
                                         };
        }

        #endregion

        #region Dependency properties
        /// <summary>
        /// SelectedValueProperty
        /// </summary>
        public static DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue"
                                                                  , typeof(PurchaseReportStatus)
                                                                  , typeof(PurchaseStatusComboBox)
                                                                  , new FrameworkPropertyMetadata(PurchaseReportStatus.All
                                                                          , (o, e) =>
                                                                          {
                                                                              // The callback is static, so the control whose value
                                                                              // changed arrives as o.
                                                                              var ctrl = o as PurchaseStatusComboBox;
                                                                              if (ctrl != null)
                                                                              {
                                                                                  // FirstOrDefault yields null when no item carries
                                                                                  // the new status, for example if the items have not
                                                                                  // been added yet, which leaves nothing selected.
                                                                                  ctrl.SelectedItem = ctrl.GetItems<PurchaseStatusFilterItem>()
                                                                                      .FirstOrDefault(item => item.Status == (PurchaseReportStatus)e.NewValue);
                                                                              }
                                                                          }
                                                                  )
                                                                  );
        #endregion
    }

    #endregion
}
