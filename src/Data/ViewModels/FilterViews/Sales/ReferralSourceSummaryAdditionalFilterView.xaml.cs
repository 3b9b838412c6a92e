/*
 * Hosts extra filter fields for a referral source summary report: a from/to customer PO range and
 * a date control. The date control's validator accepts an empty value. Each PO property is tagged
 * with a FieldMapper key from MappingKeys and reads its text box through DefaultWhenBlank with
 * null as the default. ValidateView accepts every entry.
 */
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.MVVMProperties;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.Utilities;
using SC = VALNEVIK.Huxley.RF.Core.Presentation.Resources.StringConstants;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales {
   public partial class ReferralSourceSummaryAdditionalFilterView : CustomControlHost {

      public enum MappingKeys {
         CustomerPOFrom,
         CustomerPOTo
      }

      private enum Tabs {
         Unknown = -1,
         Transactions = 0,
         Employees = 1,
         Categories = 2,
         ShipVia = 3,
         Currency = 4
      }

      /// <summary>
      /// generic constructor.
      /// </summary>
      public ReferralSourceSummaryAdditionalFilterView() {
         InitializeComponent();

         this.promisedDateControl.DateValidator.IsValidEmpty = true;
      }

      /// <summary>
      /// A negative SelectedIndex, which WPF reports when no tab is selected, maps to Unknown.
      /// Other indexes are cast directly, so index 2 gives Categories.
      /// </summary>
      private Tabs SelectedTab =>
         this.uiTabControl.SelectedIndex < 0
            ? Tabs.Unknown
            : (Tabs)this.uiTabControl.SelectedIndex;

      #region IAdditionalFilterView implementation

      /// <summary>
      /// Implements IAdditionalFilterView.ValidateView(int)
      /// </summary>
      /// <param name="viewIndex">viewIndex</param>
      /// <returns>true if the view has valid entries</returns>
      public override bool ValidateView( int viewIndex ) => true;
      #endregion

      [FieldMapper( MappingKeys.CustomerPOFrom )]
      public string CustomerPOFrom {
         get {
            return this.txtPOFrom.Text.DefaultWhenBlank(null);
         }
         set { this.txtPOFrom.Text = value; }
      }

      [FieldMapper( MappingKeys.CustomerPOTo )]
      public string CustomerPOTo {
         get {
            return this.txtPOTo.Text.DefaultWhenBlank(null);
         }
         set { this.txtPOTo.Text = value; }
      }
   }
}
