/*
 * Runs a payroll journal report. SetBaseReportFields binds the date range field to the view
 * model's PeriodString. IsCellDrilldownEnable decides which cells of an RFPayrollJournalDataModel
 * row respond to clicks. OnReportDrilldown opens windows for clicked cells and group headers. A
 * clicked cell opens the employee payment window for the row's ParentEventId. A group header
 * carrying an RFJournalSummary opens the employee card for its CardId. Columns are matched as
 * property paths built from nameof and sXaml.Dot.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.RF.Data.Common.Services;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
	using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
	using VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFSearchCriteria;
	using VALNEVIK.Huxley.RF.Reports.Views.Base;
	using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
	using VALNEVIK.Huxley.UI.API.Base;
	using VALNEVIK.Huxley.UI.API.Enums;
	using VALNEVIK.Huxley.UI.Model;

	/// <summary>
	/// The <see cref="PayrollJournalView" /> class.
	/// </summary>
	public partial class PayrollJournalView : ReportView
	{
		#region Initialisers
		/// <summary>
		/// Initializes a new instance of the <see cref="PayrollJournalView" /> class.
		/// </summary>
		public PayrollJournalView()
		{
			this.InitializeComponent();
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Set the report fields.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			if (this.DataViewModel != null)
			{
				this.ReportDateRangeField.Visibility = Visibility.Visible;

				// A binding is used instead of fixed text, so the field reads PeriodString from
				// the view model through WPF data binding rather than holding a value computed
				// once here.
				var binding = new Binding { Path = new PropertyPath("PeriodString"), Source = this.DataViewModel };
				this.ReportDateRangeField.SetBinding(TextBlock.TextProperty, binding);
			}
		}

		/// <summary>
		/// Informs you if the cell drilldown is enabled.
		/// </summary>
		/// <param name="columnName">The column name.</param>
		/// <param name="dataModel">The data model.</param>
		/// <returns>
		/// A boolean value indicating if drilldown is enabled.
		/// </returns>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			// A model of any other type, or null, skips the switch and ends at return true, so its
			// cells stay enabled.
			var data = dataModel as RFPayrollJournalDataModel;

			if (data != null)
			{
				// hasJob guards every Job column, so a row without a job returns false before any
				// Job member is read.
				var hasJob = data.Job != null;
				switch (columnName)
				{
					// Text columns are enabled only when they hold a non-empty string, and Debit
					// and Credit only when the amount is non-null.
					case nameof(data.ChequeNo):
						return !string.IsNullOrEmpty(data.ChequeNo);
					case nameof(data.Acct) + sXaml.Dot + nameof(data.Acct.FormattedAccountNumber):
						return !string.IsNullOrEmpty(data.Acct.FormattedAccountNumber);
					case nameof(data.Acct) + sXaml.Dot + nameof(data.Acct.AccountName):
						return !string.IsNullOrEmpty(data.Acct.AccountName);
					case nameof(data.Debit):
						return data.Debit != null;
					case nameof(data.Credit):
						return data.Credit != null;
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.Identifier):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.Job.Identifier);
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.SubJobOf):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.Job.SubJobOf);
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.Name):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.Job.Name);
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.Description):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.Job.Description);
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.Contact):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.Job.Contact);
					// Percent completed is enabled for every row that has a job, whatever its
					// value.
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.PercentCompleted):
						if (!hasJob)
						{
							return false;
						}

						return true;
					// Here the columns are keyed on StartDate and EndDate themselves, and the cell
					// is enabled only when that date is non-null.
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.StartDate):
						if (!hasJob)
						{
							return false;
						}

						return data.Job.StartDate != null;
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.EndDate):
						if (!hasJob)
						{
							return false;
						}

						return data.Job.EndDate != null;
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.Manager):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.Job.Manager);
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.LinkedCustomerName):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.Job.LinkedCustomerName);
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.StatusText):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.JobStatus);
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.Reimbursable):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.Job.Reimbursable);
				}
			}

			// Columns without a case here count as enabled, but the default case in
			// OnReportDrilldown opens nothing for them.
			return true;
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Handles the drillback function.
		/// </summary>
		/// <param name="drillDownArgs">The drill down arguments</param>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// The base handler runs first for every drilldown type, before this view's own
			// handling.
			base.OnReportDrilldown(drillDownArgs);

			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
			{
				// Find the column name and data selected in the eventArgs.
				string columnName;
				RFPayrollJournalDataModel rfdData;
				// GetDrilldownCellDetails supplies the clicked column and row. When it fails,
				// nothing opens.
				if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out rfdData))
				{
					return;
				}

				if (rfdData != null)
				{
					// Every passing cell of a row opens the same target, the employee payment
					// window for ParentEventId. The column decides only whether it opens.
					var descriminator = UIViewType.EmployeePaymentAU;
					var type = typeof(IEmployeePaymentEvent);
					var id = rfdData.ParentEventId;
					object[] args = null;
					var hasJob = rfdData.Job != null;
					// The cases repeat the enable tests: a missing value returns early, break goes
					// on to open the window, and the default case returns for any column not
					// listed.
					switch (columnName)
					{
						case nameof(rfdData.ChequeNo):
							if (string.IsNullOrEmpty(rfdData.ChequeNo))
							{
								return;
							}

							break;
						case nameof(rfdData.Acct) + sXaml.Dot + nameof(rfdData.Acct.FormattedAccountNumber):
							if (string.IsNullOrEmpty(rfdData.Acct.FormattedAccountNumber))
							{
								return;
							}

							break;
						case nameof(rfdData.Acct) + sXaml.Dot + nameof(rfdData.Acct.AccountName):
							if (string.IsNullOrEmpty(rfdData.Acct.AccountName))
							{
								return;
							}

							break;
						case nameof(rfdData.Debit):
							if (rfdData.Debit == null)
							{
								return;
							}

							break;
						case nameof(rfdData.Credit):
							if (rfdData.Credit == null)
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.Identifier):
							if (!hasJob || string.IsNullOrEmpty(rfdData.Job.Identifier))
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.SubJobOf):
							if (!hasJob || string.IsNullOrEmpty(rfdData.Job.SubJobOf))
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.Name):
							if (!hasJob || string.IsNullOrEmpty(rfdData.Job.Name))
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.Description):
							if (!hasJob || string.IsNullOrEmpty(rfdData.Job.Description))
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.Contact):
							if (!hasJob || string.IsNullOrEmpty(rfdData.Job.Contact))
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.PercentCompleted):
							if (!hasJob)
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.StartDate):
							if (!hasJob || rfdData.Job.StartDate == null)
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.EndDate):
							if (!hasJob || rfdData.Job.EndDate == null)
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.Manager):
							if (!hasJob || string.IsNullOrEmpty(rfdData.Job.Manager))
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.LinkedCustomerName):
							if (!hasJob || string.IsNullOrEmpty(rfdData.Job.LinkedCustomerName))
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.StatusText):
							if (!hasJob || string.IsNullOrEmpty(rfdData.JobStatus))
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.Reimbursable):
							if (!hasJob || string.IsNullOrEmpty(rfdData.Job.Reimbursable))
							{
								return;
							}

							break;
						default:
							// No drill down event to be fired.
							return;
					}

					// This is reached only after a case has broken out of the switch, never
					// through the default case.
					RFDataViewModelFactory.ShowUIWindow(descriminator, type, id);
				}
			}

			// This check is separate from the data record branch, but a DataRecord drilldown
			// cannot also be a GroupHeader, so at most one branch acts.
			if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader)
			{
				// When the group item is not an RFJournalSummary, the as cast gives null and
				// nothing opens.
				var rfdData = (drillDownArgs as ReportGroupHeaderDrilldownEventArgs).GroupByItem as RFJournalSummary;
				if (rfdData != null)
				{
					var descriminator = UIViewType.AllPayScreen;
					var id = rfdData.CardId;
					// The employee card type with the General detail type opens the all pay screen
					// on that card's general details. No entity type is passed, only the CardId.
					var args = new object[] { CardType.Employee, CardDetailType.General };
					RFDataViewModelFactory.ShowUIWindow(descriminator, null, id, args: args);
				}
			}
		}

		#endregion
	}
}
