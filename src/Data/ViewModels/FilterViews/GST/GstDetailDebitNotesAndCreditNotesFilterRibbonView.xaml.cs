/*
 * Provides the main filter ribbon for a GST report and binds its controls to the filter properties
 * object held by the GST data view model. The constructor fetches that object and wires the
 * control handlers only when a GST data view model is supplied. Each handler copies the user's
 * choice back into the shared object. The browse handlers reload the saved selections before the
 * picker opens. OnLoaded hides the card section for basic products and hides the transaction
 * filter when the period 13 option is P13Null. OnFiltersReset puts the controls back to their
 * defaults.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Events;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
	public partial class GstDetailDebitNotesAndCreditNotesFilterRibbonView : ReportPrimaryFiltersView
	{
		/// <summary>
		/// Holds no value until IsBizBasicOrBelow first reads it, then keeps the computed answer.
		/// </summary>
		private bool? _isBizBasicOrBelow;
		/// <summary>
		/// This is the state shared by every handler, assigned only in the constructor and only
		/// when a GST data view model is present.
		/// </summary>
		private readonly IGstBaseFilterProperties _filterProperties;
		
		/// <summary>
		/// Passes null through, so no filter properties are fetched and no handlers are wired.
		/// </summary>
		public GstDetailDebitNotesAndCreditNotesFilterRibbonView()
			: this(null)
		{}

		public GstDetailDebitNotesAndCreditNotesFilterRibbonView(API.Reports.ViewModels.IReportDataViewModel dvm)
			: base(dvm)
		{
			InitializeComponent();

			txtTaxCode.Text = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Filter_TaxCodes_Text");
			// This is also null when the supplied model is not an IGstBaseDataViewModel, because
			// the DataViewModel property uses an as-cast.
			if (DataViewModel != null)
			{
				_filterProperties = DataViewModel.CustomFilterProperties;
				InitialiseFilterItems();
			}
		}

		protected override void OnLoaded(object sender, RoutedEventArgs e)
		{
			base.OnLoaded(sender, e);

			// Hides the card section in step with the card handlers, which are wired only for
			// products above basic.
			uiCards.Visibility = IsBizBasicOrBelow ? Visibility.Collapsed : Visibility.Visible;

			var visibility = _filterProperties.P13 == Period13Options.P13Null
				? Visibility.Collapsed
				: Visibility.Visible;
			lblFilterByTransaction.Visibility = visibility;
			cmbFilterByTransaction.Visibility = visibility;
		}

		private bool IsBizBasicOrBelow
		{
			get 
			{ 
				if (!_isBizBasicOrBelow.HasValue)
				{
					// Compares numeric enum values, so any product code at or below
					// ACCOUNT_RIGHT_BASIC counts as basic.
					_isBizBasicOrBelow = (int)RFDataViewModelFactory.ProductProfile.ProductCode <= (int)ProductCode.ACCOUNT_RIGHT_BASIC;
				}
				return _isBizBasicOrBelow.Value;
			}
		}

		public IGstBaseDataViewModel DataViewModel
		{
			get	{ return base.DataViewModel as IGstBaseDataViewModel; }
		}

		/// <summary>
		/// Initialise any property values / event wire-ups here.
		/// </summary>
		private void InitialiseFilterItems()
		{
			var filterParams = new RFDataParameterCollection();
			// Accrual models exclude TaxNotApplicable tax codes. Cash models also exclude
			// GstDelegated. Any other model gets an empty parameter collection.
			if (DataViewModel is GstSummaryAccrualDataViewModel || DataViewModel is GstDetailAccrualDataViewModel)
			{
				filterParams.Add("EXCLUDETAX", TaxCodeType.TaxNotApplicable);
			}
			else if (DataViewModel is GstSummaryCashDataViewModel || DataViewModel is GstDetailCashDataViewModel)
			{
				filterParams.Add("EXCLUDETAX", new object[] { TaxCodeType.TaxNotApplicable, TaxCodeType.GstDelegated });
			}
			sflTaxCodes.FilterParameters = filterParams;
			sflTaxCodes.PreSelectedIds = _filterProperties.TaxCodeFilters;
			sflTaxCodes.EntitySelectionBrowseButtonClicked += sflTaxCodes_EntitySelectionBrowseButtonClicked;
			sflTaxCodes.EntitySelectionChanged += sflTaxCodes_EntitySelectionChanged;

            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
			// The card type and card selector handlers are wired only here, so on basic products
			// those controls never update the filter properties.
			if (!IsBizBasicOrBelow)
			{
				cmbCardType.SelectionChanged += cmbCardType_SelectionChanged;
				sflCards.PreSelectedIds = _filterProperties.CardFilters;
				sflCards.EntitySelectionBrowseButtonClicked += sflCards_EntitySelectionBrowseButtonClicked;
				sflCards.EntitySelectionChanged += sflCards_EntitySelectionChanged;
			}

			// The saved value is applied before the Click handler is attached, and it is written
			// back only on a user click.
			selIncZeroBal.IsChecked = _filterProperties.IncludeZeroBalances;
			selIncZeroBal.Click += new RoutedEventHandler(selIncZeroBal_Click);
		}

		#region SelectorControl event wire-ups 
		private void sflTaxCodes_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
		{
			// Reloads the saved selection so the picker opens with the ids currently stored.
			sflTaxCodes.PreSelectedIds = _filterProperties.TaxCodeFilters;
		}

	    private void sflTaxCodes_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			_filterProperties.TaxCodeFilters = args.EntitySelection.SelectedEntityIds;
		}

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _filterProperties.P13 = cmbFilterByTransaction.SelectedPeriod13Option;
        }

		private void cmbCardType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Hands the card type change to GstHelper together with this view, the filter
			// properties and both card controls.
			GstHelper.Instance.CardType_SelectionChanged(this, _filterProperties, cmbCardType, sflCards);
		}

		private void sflCards_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
		{
			// Rebuilds the parameters on every browse so the card lookup uses the current
			// GstFilter value.
			sflCards.FilterParameters = new RFDataParameterCollection
			{ 
				{"GstFilter", _filterProperties.GstFilter}
			};
			sflCards.PreSelectedIds = _filterProperties.CardFilters;
		}

		private void sflCards_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			_filterProperties.CardFilters = args.EntitySelection.SelectedEntityIds;
		}

		private void selIncZeroBal_Click(object sender, RoutedEventArgs e)
		{
			// A null check state is stored as false.
			_filterProperties.IncludeZeroBalances = selIncZeroBal.IsChecked.GetValueOrDefault(false);
		}

		#endregion

		#region Resetting Control Controls

		/// <summary>
		/// Resetting control Controls
		/// This method resets the controls back to their default values. 
		/// </summary>
		public override void OnFiltersReset()
		{
			sflTaxCodes.ResetControl();
			// Clears the card type with events suppressed, so cmbCardType_SelectionChanged does
			// not run during a reset.
			cmbCardType.ChangeSelectionWithEventSupression((object)null);
			sflCards.ResetControl();
			// Rereads the stored value rather than a fixed default, so the box shows whatever the
			// filter properties hold.
			selIncZeroBal.IsChecked = _filterProperties.IncludeZeroBalances;
		}

		#endregion
	}
}
