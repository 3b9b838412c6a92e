/*
 * Runs a payroll category transactions report. SetBaseReportFields shows the date range.
 * IsCellDrilldownEnable decides, column by column, which cells of an
 * RFPayrollCategoryTransactionDataModel row can be clicked. OnReportDrilldown opens a window for
 * the clicked row or group. Columns are matched as property paths built from nameof and sXaml.Dot,
 * so renaming a data model property also changes the string being matched. Data rows open either a
 * pay liability or an employee payment window, chosen by the row's Method. Group headers and
 * footers open a find transactions screen filtered by payroll category and the view model's date
 * span.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
	using System.Windows;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;
	using VALNEVIK.Huxley.RF.Data.Common.Services;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
	using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
	using VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFSearchCriteria;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
	using VALNEVIK.Huxley.RF.Reports.Views.Base;
	using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
	using VALNEVIK.Huxley.UI.API.Base;
	using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;

	/// <summary>
	///     Interaction logic for PayrollCategoryTransactionsView.xaml
	/// </summary>
	public partial class PayrollCategoryTransactionsView : ReportView
	{
		#region Propertites

		/// <summary>
		/// View model.
		/// </summary>
		private PayrollCategoryTransactionsDataViewModel PayrollCategoryTransactionsDataViewModel => this.DataViewModel as PayrollCategoryTransactionsDataViewModel;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		///     Initialises the WPF control <see cref="PayrollCategoryTransactionsView" />.
		/// </summary>
		public PayrollCategoryTransactionsView()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Protected Methods

		/// <summary>
		///     Sets the report fields
		/// </summary>
		protected override void SetBaseReportFields()
		{
			if (this.DataViewModel != null)
			{
				// The field is made visible whenever a view model exists, even when the dates are
				// missing and no range gets written into it.
				this.ReportDateRangeField.Visibility = Visibility.Visible;

				// The range is set only when the view model is this type with both dates set.
				var viewModel = this.DataViewModel as PayrollCategoryTransactionsDataViewModel;
				if (viewModel != null && viewModel.StartDate.HasValue && viewModel.EndDate.HasValue)
				{
					this.SetReportDateRangeField(viewModel.StartDate.Value, viewModel.EndDate.Value);
				}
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
			// A model that is not an RFPayrollCategoryTransactionDataModel, including null, skips
			// the switch and reaches the final return true, so its cells stay enabled.
			var data = dataModel as RFPayrollCategoryTransactionDataModel;

			if (data != null)
			{
				// hasJob guards every Job column, so a row without a job returns false before any
				// Job member is read.
				var hasJob = data.Job != null;

				switch (columnName)
				{
					// Each case reports whether the cell has something to drill into. Text columns
					// need a non-empty string, and Debit and Credit need a non-null amount. For
					// example, a row with an empty Payee disables only its Payee cell.
					case nameof(data.Payee):
						return !string.IsNullOrEmpty(data.Payee);
					case nameof(data.Account) + sXaml.Dot + nameof(data.Account.FormattedAccountNumber):
						return !string.IsNullOrEmpty(data.Account.FormattedAccountNumber);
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
					// Percent completed is enabled for any row that has a job, whatever its value.
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.PercentCompletedString):
						if (!hasJob)
						{
							return false;
						}

						return true;
					// The column shows StartDateString, but the test is on StartDate, so a job
					// without a start date gives false. EndDateString below works the same way
					// against EndDate.
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.StartDateString):
						if (!hasJob)
						{
							return false;
						}

						return data.Job.StartDate != null;
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.EndDateString):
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

						return !string.IsNullOrEmpty(data.Job.StatusText);
					case nameof(data.Job) + sXaml.Dot + nameof(data.Job.Reimbursable):
						if (!hasJob)
						{
							return false;
						}

						return !string.IsNullOrEmpty(data.Job.Reimbursable);
					case nameof(data.Employee) + sXaml.Dot + nameof(data.Employee.CardName):
						return !string.IsNullOrEmpty(data.Employee.CardName);
					case nameof(data.CardIdentifier):
						return !string.IsNullOrEmpty(data.CardIdentifier);
					case nameof(data.Phone):
						return !string.IsNullOrEmpty(data.Phone);
					case nameof(data.Address):
						return !string.IsNullOrEmpty(data.Address);
					case nameof(data.TaxFileNumber):
						return !string.IsNullOrEmpty(data.TaxFileNumber);
					case nameof(data.Category) + sXaml.Dot + nameof(data.Category.CategoryName):
						return !string.IsNullOrEmpty(data.Category.CategoryName);
				}
			}

			// Columns with no case above, and models of other types, stay drillable.
			return true;
		}

		/// <summary>
		/// Handles the drillback function.
		/// </summary>
		/// <param name="drillDownArgs">The drill down arguments</param>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// The base handler runs first for every drilldown type, before this view's own
			// handling.
			base.OnReportDrilldown(drillDownArgs);

			// DataRecord means a single cell was clicked. Group header and footer clicks go to the
			// else-if branch below.
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
			{
				// Find the column name and data selected in the eventArgs.
				string columnName;
				RFPayrollCategoryTransactionDataModel rfdData;
				// GetDrilldownCellDetails supplies the clicked column name and row. When it fails,
				// nothing opens.
				if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out rfdData))
				{
					return;
				}

				if (rfdData != null)
				{
					var hasJob = rfdData.Job != null;

					// These checks repeat the tests in IsCellDrilldownEnable: an empty or missing
					// value returns without opening anything, and break moves on to the window
					// choice. Because there is no default case, a column not listed here still
					// goes on to open the window.
					switch (columnName)
					{
						case nameof(rfdData.Payee):
							if (string.IsNullOrEmpty(rfdData.Payee))
							{
								return;
							}

							break;
						case nameof(rfdData.Account) + sXaml.Dot + nameof(rfdData.Account.FormattedAccountNumber):
							if (string.IsNullOrEmpty(rfdData.Account.FormattedAccountNumber))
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
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.PercentCompletedString):
							if (!hasJob)
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.StartDateString):
							if (!hasJob || rfdData.Job.StartDate == null)
							{
								return;
							}

							break;
						case nameof(rfdData.Job) + sXaml.Dot + nameof(rfdData.Job.EndDateString):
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
							if (!hasJob || string.IsNullOrEmpty(rfdData.Job.StatusText))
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
						case nameof(rfdData.Employee) + sXaml.Dot + nameof(rfdData.Employee.CardName):
							if (string.IsNullOrEmpty(rfdData.Employee.CardName))
							{
								return;
							}

							break;
						case nameof(rfdData.CardIdentifier):
							if (string.IsNullOrEmpty(rfdData.CardIdentifier))
							{
								return;
							}

							break;
						case nameof(rfdData.Phone):
							if (string.IsNullOrEmpty(rfdData.Phone))
							{
								return;
							}

							break;
						case nameof(rfdData.Address):
							if (string.IsNullOrEmpty(rfdData.Address))
							{
								return;
							}

							break;
						case nameof(rfdData.TaxFileNumber):
							if (string.IsNullOrEmpty(rfdData.TaxFileNumber))
							{
								return;
							}

							break;
						case nameof(rfdData.Category) + sXaml.Dot + nameof(rfdData.Category.CategoryName):
							if (string.IsNullOrEmpty(rfdData.Category.CategoryName))
							{
								return;
							}

							break;
					}

					// Liability rows open the pay liability window for ParantEventId. Every other
					// payment method opens the employee payment window for the same id. Every
					// passing column of a row therefore leads to that row's parent event.
					if (rfdData.Method == EmployeePaymentTypeEnum.Liability)
					{
						RFDataViewModelFactory.ShowUIWindow(UIViewType.PayLiabilityAU, typeof(IPayLiabilityEvent), rfdData.ParantEventId);
					}
					else
					{
						RFDataViewModelFactory.ShowUIWindow(UIViewType.EmployeePaymentAU, typeof(IEmployeePaymentEvent), rfdData.ParantEventId);
					}
				}
			}
			else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs
				|| drillDownArgs.DrilldownType == DrilldownType.GroupFooter && drillDownArgs is ReportGroupFooterDrilldownEventArgs)
			{
				object[] args = null;
				RFPayrollCategoryListDataModel rfdData;

				// Headers and footers get the group's RFPayrollCategoryListDataModel through
				// different helpers, and a failed lookup ends the handling.
				if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader)
				{
					if (!this.GetDrilldownGroup(drillDownArgs, out rfdData))
					{
						return;
					}
				}
				else
				{
					if (!this.GetDrilldownGroupFooter(drillDownArgs, out rfdData))
					{
						return;
					}
				}

				// The search filter limits the find transactions screen to this payroll category
				// and to the view model's FromDate and ToDate. args passes the filter together
				// with BasedOnPayrollCategory as the search type.
				var descriminator = UIViewType.FindTransactionsScreen;
				var searchFilter = new FindTransactionsSearchFilter();
				searchFilter.PayrollCategoryID = rfdData.Id;
				searchFilter.FromDate = this.PayrollCategoryTransactionsDataViewModel.FromDate;
				searchFilter.ToDate = this.PayrollCategoryTransactionsDataViewModel.ToDate;
				args = new object[] { searchFilter, VALNEVIK.Huxley.UI.API.Enums.FindTransactionsType.BasedOnPayrollCategory };

				// rfdData.GetType() and Id identify the category record that is opened alongside
				// the filter.
				RFDataViewModelFactory.ShowUIWindow(descriminator, rfdData.GetType(), rfdData.Id, args: args);
			}
		}
		#endregion
	}
}
