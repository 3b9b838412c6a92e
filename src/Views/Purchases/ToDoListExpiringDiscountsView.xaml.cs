using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
	public partial class ToDoListExpiringDiscountsView
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ToDoListExpiringDiscountsView"/> class.
		/// </summary>
		public ToDoListExpiringDiscountsView()
		{
			this.InitializeComponent();
			// Group totals sum amounts across rows, so the footer is shown only when
			// multi-currency is off and all amounts share one currency.
			this.groupTotal.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
		}

		#endregion Constructors

		#region Protected Properties

		/// <summary>
		/// Gets the date view model.
		/// </summary>
		protected ToDoListExpiringDiscountsDataViewModel DataViewModel
		{
			// This hides the base property and returns null when the view model is of another
			// type.
			get { return base.DataViewModel as ToDoListExpiringDiscountsDataViewModel; }
		}

		#endregion Protected Properties

		#region Protected Methods

		/// <summary>
		/// Sets the base report fields.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			if (this.DataViewModel != null)
			{
				if (this.DataViewModel.AsOf.HasValue)
				{
					// The report date is left unchanged when AsOf has no value.
					this.SetReportDateField(this.DataViewModel.AsOf.Value);
				}
			}
		}

		/// <summary>
		/// Determines whether [is cell drill down enable] [the specified column name].
		/// </summary>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="dataModel">The data model.</param>
		/// <returns>
		///   <c>true</c> if [is cell drill down enable] [the specified column name]; otherwise, <c>false</c>.
		/// </returns>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var itemDataModel = dataModel as RFToDoListExpiringDiscountsDataModel;
			if (itemDataModel == null)
			{
				return false;
			}

			switch (columnName)
			{
			// These columns always have a value, so they are always clickable.
			case "Name":
			case "IdNumber":
			case "DueDate":
			case "BalanceDue":
			case "AmountPaid":
			case "OriginalAmount":
				return true;
			// Optional text columns are clickable only when they hold text. An empty cell gives
			// nothing to drill into.
			case "Address":
				if (string.IsNullOrEmpty(itemDataModel.Address))
				{
					return false;
				}
				break;
			case "Phone":
				if (string.IsNullOrEmpty(itemDataModel.Phone))
				{
					return false;
				}
				break;
			case "Contact":
				if (string.IsNullOrEmpty(itemDataModel.Contact))
				{
					return false;
				}
				break;
			case "ReferenceForCard":
				if (string.IsNullOrEmpty(itemDataModel.ReferenceForCard))
				{
					return false;
				}
				break;
			case "CardIdentifier":
				if (string.IsNullOrEmpty(itemDataModel.CardIdentifier))
				{
					return false;
				}
				break;
			default:
				return false;
			}

			return true;
		}

		/// <summary>
		/// Called when [report drilldown].
		/// </summary>
		/// <param name="drillDownArgs">The <see cref="ReportDrilldownEventArgs"/> instance containing the event data.</param>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				string columnName = string.Empty;
				RFToDoListExpiringDiscountsDataModel itemDataModel = null;

				if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out itemDataModel))
				{
					return;
				}

				// The enable check is repeated here so a click on a blank or unsupported cell
				// opens nothing.
				if (!this.IsCellDrilldownEnable(columnName, itemDataModel))
				{
					return;
				}

				// Every enabled column opens the same transaction by its Id, whichever column was
				// clicked.
				App.RFDataViewModelFactory.ShowBusinessEventUIView(itemDataModel.Id);
			}
		}

		#endregion Protected Methods
	}
}
