using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.UI.Utilities;
using LogicalTreeHelperEx = VALNEVIK.Huxley.UI.Utilities.LogicalTreeHelperEx;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base
{
	/// <summary>
	/// Ribbon filter strip that holds the date checks, the message alerter and an optional
	/// transaction selector that reset returns to its first selection.
	/// </summary>
	public class ReportPrimaryFiltersView : UserControl, IRibbonControl, IFilterAndReset, INotifyPropertyChanged
	{
		#region DateValidator to handle date filter messages and Alerter

		protected readonly DateValidator DateValidator = new DateValidator();

		#endregion

		#region Fields
		private bool _isLoadedDone = false;

		private bool _mIsValid = true;

		private object _defaultP13Option;
		private TransactionComboBox _comboBoxP13;
        private bool _hasAppliedWorkaround;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportPrimaryFiltersView"/> class.
		/// </summary>
		/// <param name="reportDataViewModel">The report data view model.</param>
		public ReportPrimaryFiltersView(IReportDataViewModel reportDataViewModel)
		{
			// The designer builds the control without a view model, so the null check is skipped
			// there.
			if (IsInDesignMode)
				return;

			if (reportDataViewModel == null)
				throw new ArgumentNullException("reportDataViewModel");
			
			DataViewModel = reportDataViewModel;
		    // The Loaded handler guards itself because WPF raises Loaded again each time the
		    // control is re-added to the visual tree.
		    this.Loaded += OnLoaded_Workaround;
        }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the data view model.
		/// </summary>
		/// <value>
		/// The data view model.
		/// </value>
		public IReportDataViewModel DataViewModel { get; private set; }

		/// <summary>
		/// Gets the Accoung right basics and No property to determine Visibility
		/// </summary>
		public Visibility AccountRightBasicsNoVisibility { get; internal set; }

		#endregion

		#region Constructors

		/// <summary>
		/// This constructor sets no DataViewModel and does not hook Loaded, so OnLoaded never runs
		/// and reset has no selector to restore.
		/// </summary>
		public ReportPrimaryFiltersView()
		{
			Height = 65.0;
			MaxHeight = 65.0;
		}

		#endregion

		#region Workaround

		private void OnLoaded_Workaround(object sender, RoutedEventArgs e)
		{

            // The parent group box is measured again once after the first load so the ribbon lays
            // the strip out at its real size.
            if (!_hasAppliedWorkaround && Parent is Fluent.RibbonGroupBox)
            {
			    (Parent as Fluent.RibbonGroupBox).InvalidateMeasure();
                _hasAppliedWorkaround = true;
            }

            // OnLoaded runs once only, so the default selector option is captured from the first
            // load and never from a later selection.
            if (_isLoadedDone)
				return;
			
			OnLoaded(sender, e);

			_isLoadedDone = true;
		}

		#endregion

		#region Event Handlers

		protected virtual void OnLoaded(object sender, RoutedEventArgs e)
		{
			var comboBoxP13 = LogicalTreeHelperEx.GetChildrenByType<TransactionComboBox>(this, true).FirstOrDefault(); //should be only one

			// A hidden or absent selector is ignored; reset and HasFilters then report no change.
			if(comboBoxP13 == null || comboBoxP13.Visibility != Visibility.Visible)
				return;

			_comboBoxP13 = comboBoxP13;
			// The selection at first load becomes the value that reset returns to.
			_defaultP13Option = _comboBoxP13.SelectedItem;
		}

		#endregion

		#region Methods

		public IEnumerable<DateRestrictionType> DateRestrictions
		{
			get { return DateValidator.DateRestrictions; }
			set { DateValidator.DateRestrictions = value; }
		}

		public virtual void OnFiltersReset()
		{
			
		}

		protected bool IsValidEmpty
		{
			get { return DateValidator.IsValidEmpty; }
			set { DateValidator.IsValidEmpty = value; }
		}

		/// <summary>
		/// Each overload also stores the result in IsValid, so the last check decides the validity
		/// the strip reports.
		/// </summary>
		protected virtual bool IsDateChangeAllowed(DateTime? value)
		{
			IsValid = DateValidator.IsDateChangeAllowed(value);
			return IsValid;
		}

		protected virtual bool IsDateChangeAllowed(DateTime? value, bool isFromDate)
		{
			IsValid = DateValidator.IsDateChangeAllowed(value, isFromDate);
			return IsValid;
		}

		protected virtual bool IsDateChangeAllowed(DateTime? value, bool isFromDate, bool showErrorMsg)
		{
			IsValid = DateValidator.IsDateChangeAllowed(value, isFromDate, showErrorMsg);
			return IsValid;
		}

		#endregion

		#region Helper

		protected bool IsInDesignMode
		{
			get { return System.ComponentModel.DesignerProperties.GetIsInDesignMode(this); }
		}
		#endregion

		#region DateValidator PassThrough Properties and Methods

		/// <summary>
		/// RFBlinkyMessage control that allows us to show user friendly meaninful information for date filter control
		/// </summary>
		public RFBlinkyMessage DateFilterBlinkyMessage
		{
			get
			{
				return DateValidator.MessageAlerter.BlinkMessage;
			}
			set
			{
				DateValidator.MessageAlerter.BlinkMessage = value;
			}
		}

		public void ResetMessage()
		{
			DateValidator.MessageAlerter.ResetMessage();
		}

		protected void ShowErrorMessage(string message)
		{
			DateValidator.MessageAlerter.ShowErrorMessage(message);
		}

		protected void ShowWarningMessage(string message)
		{
			DateValidator.MessageAlerter.ShowWarningMessage(message);
		}

		protected void ShowMessage(Severity severity, string message)
		{
			DateValidator.MessageAlerter.ShowMessage(severity, message);
		}
		#endregion

		#region IFilterAndResetOnDataGrid Members

		public virtual bool ResetFilters()
		{
			ResetMessage();

			var hasChanged = false;
			if (_comboBoxP13 != null)
			{
				// Reference comparison: the selection counts as changed only when it is a
				// different object from the captured default.
				hasChanged = _comboBoxP13.SelectedItem != _defaultP13Option;
				// Restores the default without raising selection events, so a reset does not
				// trigger a filter change of its own.
				_comboBoxP13.ChangeSelectionWithEventSupression(_defaultP13Option);
			}
			return hasChanged;
		}

		public virtual bool HasFilters => _comboBoxP13 != null && _comboBoxP13.SelectedItem != _defaultP13Option;

		#endregion

		#region IValidatable Members

		public virtual bool IsValid
		{
			get
			{
				return _mIsValid;
			}
			protected set
			{
				_mIsValid = value;
			}
		}

		/// <summary>
		/// Returns the last date restriction that was hitted by any of the above date restrictions.This would assist control in behaving differently if user enters 
		/// a date greater than FY and the scenario limits the users to report a maximum till CurrentDate. Scenario can enforce this by adding UpperDateLimit. if user
		/// enters a greater than current date the last date restriction that was hit would be UpperDateLimit restriction because that would be last restriction to 
		/// filter this value. 
		/// </summary>
		public DateRestrictionType LastDateRestrictionHitted { get { return DateValidator.LastDateRestrictionHitted; } }

		public virtual bool Validate()
		{
			return false;
		}
		#endregion
		#region ComboBox Methods

		public virtual void ClosePopup()
		{
			// Assumes a blink message control has been assigned; otherwise this dereferences null.
			this.DateValidator.MessageAlerter.BlinkMessage.ClosePopup();
		}

		#endregion

		
		#region INotifyPropertyChanged implementation

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
		}

		#endregion
	}

}
