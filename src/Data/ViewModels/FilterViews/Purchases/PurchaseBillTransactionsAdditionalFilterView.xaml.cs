/*
 * Hosts the additional filters for purchase bill transaction reports. Three string properties
 * expose supplier invoice range and memo text boxes, each tagged with a FieldMapper key. The
 * currency tab is shown only when multi-currency is on and the product profile passes a code
 * check. Validation accepts every view.
 */
using System.Windows;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
	/// <summary>
	/// Interaction logic for PurchaseBillTransactionsAdditionalFilterView.xaml
	/// </summary>
	public partial class PurchaseBillTransactionsAdditionalFilterView : CustomControlHost
	{
		#region Private Fields

		/// <summary>
		/// Values line up with uiTabControl indexes, so SelectedTab casts SelectedIndex directly;
		/// -1, meaning no selection, maps to Unknown.
		/// </summary>
		private enum Tabs
		{
			Unknown = -1,
			Transactions = 0,
			Categories,
			ShipVia,
			Currency
		}

		/// <summary>
		/// Keys that link each string property below to its filter field through FieldMapper.
		/// </summary>
		public enum MappingKeys
		{
			SupplierInvNoFrom,
			SupplierInvNoTo,
			Memo
		}

		#endregion

		#region Constructor

		public PurchaseBillTransactionsAdditionalFilterView()
		{
			InitializeComponent();

            // Uses Hidden rather than Collapsed, so the tab keeps its layout space when not shown.
            tabCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency && (int)(RFDataViewModelFactory.ProductProfile.ProductCode) > 30 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
			// An empty promised date passes validation.
			this.promisedDateControl.DateValidator.IsValidEmpty = true;
		}

		#endregion

		#region Private Properties

		private Tabs SelectedTab
		{
			get
			{
				if (this.uiTabControl.SelectedIndex < 0)
					return Tabs.Unknown;
				else
					return (Tabs)uiTabControl.SelectedIndex;
			}
		}
		#endregion

		#region Public Methods
		public override bool ValidateView(int viewIndex)
		{
			// Performs no check for any view index.
			return true;
        }

        #endregion

        #region Public Properties

        #region IFilterProperties Members
        [FieldMapper(MappingKeys.SupplierInvNoFrom)]
		public string SupplierInvNoFrom
		{
			get
			{
				// Blank text is read through DefaultWhenBlank with null as the fallback, and the
				// other two properties use the same pattern.
				return this.txtInvFrom.Text.DefaultWhenBlank(null);
			}
			set
			{
				this.txtInvFrom.Text = value;
			}
		}

		[FieldMapper(MappingKeys.SupplierInvNoTo)]
		public string SupplierInvNoTo
		{
			get
			{
				return this.txtInvTo.Text.DefaultWhenBlank(null); ;
			}
			set
			{
				this.txtInvTo.Text = value;
			}
		}

		[FieldMapper(MappingKeys.Memo)]
		public string Memo
		{
			get
			{
				return this.txtMemo.Text.DefaultWhenBlank(null);
			}
			set
			{
				this.txtMemo.Text = value;
			}
		}

		#endregion

		#endregion
	}
}
