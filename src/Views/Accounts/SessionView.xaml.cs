/*
 * Code-behind for a session report grid: it adds currency totals to the debit and credit group
 * footers and decides which cells can be drilled into. A cell is drillable only when its column is
 * one of the listed session fields and the row's value for that field is present. Strings must be
 * non-empty, nullable dates must have a value, amounts must be non-zero and the user id must be
 * non-null and non-zero. IsCellDrilldownEnable applies that test to enable cells, and
 * OnReportDrilldown repeats it before opening the row's business event. The two switches must be
 * kept in step, or a cell could look clickable yet do nothing.
 */
#region Using Directives

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;

#endregion Using Directives

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	public partial class SessionView
	{
		#region Public Setup Methods

		public SessionView()
		{
			this.InitializeComponent();

			// These handlers are hooked up after InitializeComponent, because the named elements
			// are only assigned there.
			DebitFooter.Calc += DebitFooter_Calc;
			CreditFooter.Calc += CreditFooter_Calc;
			ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
		}

		/// <summary>
		/// Each item of e.Group.Items must be a nested CollectionViewGroup whose own items are
		/// RFSessionDataModel rows, or the foreach or Cast throws. For example, sub-groups with
		/// debits 10 + 5 and 2.50 give 17.50, formatted as currency in the current culture.
		/// </summary>
		private void DebitFooter_Calc(object sender, Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			// With no group there is nothing to total, and CalculationOutput is left as it was.
			if (e.Group == null)
			{
				return;
			}

			var total = 0M;
			foreach (System.Windows.Data.CollectionViewGroup g in e.Group.Items)
			{
				total += g.Items.Cast<RFSessionDataModel>()
					.Sum(t => t.Debit);
			}

			e.CalculationOutput = total.ToString("c");
		}

		/// <summary>
		/// Works like DebitFooter_Calc but totals Credit, under the same expectation of nested
		/// groups holding session rows.
		/// </summary>
		private void CreditFooter_Calc(object sender, Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
			{
				return;
			}

			var total = 0M;
			foreach (System.Windows.Data.CollectionViewGroup g in e.Group.Items)
			{
				total += g.Items.Cast<RFSessionDataModel>()
					.Sum(t => t.Credit);
			}

			e.CalculationOutput = total.ToString("c");
		}

		private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			var dataRecord = e.Row.Item as RFSessionDataModel;
		}

		#endregion Public Setup Methods

		#region Internal Event Handlers

		/// <summary>
		/// Does nothing unless the clicked cell belongs to a listed column and holds a value.
		/// Otherwise it opens the business event of the clicked row.
		/// </summary>
		internal override void OnReportDrilldown(
			Views.Base.ViewComponents.ReportDrilldownEventArgs drillDownArgs)
		{
			string clmNm;
			RFSessionDataModel dataRecord;

			// Returns when the drilldown is not a data-record drilldown or the view could not
			// resolve the column and row.
			if (!SessionHelper.GetDrilldownCellDetails(this, drillDownArgs, out clmNm, out dataRecord))
			{
				return;
			}

			// Every case returns early on an empty value. This matches the tests in
			// IsCellDrilldownEnable, so a click reaching here on an empty cell is ignored.
			switch (clmNm)
			{
				case nameof(RFSessionDataModel.EventId):
					if (String.IsNullOrEmpty(dataRecord.EventId))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.AccountNumber):
					if (String.IsNullOrEmpty(dataRecord.AccountNumber))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.AccountName):
					if (String.IsNullOrEmpty(dataRecord.AccountName))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.Debit):
					if (dataRecord.Debit == decimal.Zero)
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.Credit):
					if (dataRecord.Credit == decimal.Zero)
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.JobIdentifier):
					if (String.IsNullOrEmpty(dataRecord.JobIdentifier))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.SubJobOf):
					if (String.IsNullOrEmpty(dataRecord.SubJobOf))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.JobName):
					if (String.IsNullOrEmpty(dataRecord.JobName))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.JobDescription):
					if (String.IsNullOrEmpty(dataRecord.JobDescription))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.JobContact):
					if (String.IsNullOrEmpty(dataRecord.JobContact))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.PercentCompleted):
					if (String.IsNullOrEmpty(dataRecord.PercentCompleted))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.StartDate):
					if (!dataRecord.StartDate.HasValue)
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.FinishDate):
					if (!dataRecord.FinishDate.HasValue)
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.JobManager):
					if (String.IsNullOrEmpty(dataRecord.JobManager))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.LinkedCustomer):
					if (String.IsNullOrEmpty(dataRecord.LinkedCustomer))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.JobStatus):
					if (String.IsNullOrEmpty(dataRecord.JobStatus))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.Reimbursable):
					if (String.IsNullOrEmpty(dataRecord.Reimbursable))
					{
						return;
					}

					break;

				// The User column (UserId, the row's UserID); both null and 0 count as empty.
				case "UserId":
					if (!dataRecord.UserID.HasValue ||
						dataRecord.UserID == 0)
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.SessionDate):
					if (!dataRecord.SessionDate.HasValue)
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.ReconciledDate):
					if (!dataRecord.ReconciledDate.HasValue)
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.Memo):
					if (String.IsNullOrEmpty(dataRecord.Memo))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.Name):
					if (String.IsNullOrEmpty(dataRecord.Name))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.Payee):
					if (String.IsNullOrEmpty(dataRecord.Payee))
					{
						return;
					}

					break;

				case nameof(RFSessionDataModel.AllocationMemo):
					if (String.IsNullOrEmpty(dataRecord.AllocationMemo))
					{
						return;
					}

					break;

				// Columns not listed here never drill down.
				default:
					return;
			}

			// Every accepted column leads to the same target: the row's BusinessEventId, whichever
			// field was clicked.
			App.RFDataViewModelFactory.ShowBusinessEventUIView(dataRecord.BusinessEventId);
		}
		/// <summary>
		/// Returns false for any data model that is not an RFSessionDataModel and for any column
		/// not listed. For a listed column it returns true only when the row's value is present.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			if (dataModel is RFSessionDataModel dataRecord)
			{
				switch (columnName)
				{
					case nameof(RFSessionDataModel.EventId):
						return !String.IsNullOrEmpty(dataRecord.EventId);

					case nameof(RFSessionDataModel.AccountNumber):
						return !String.IsNullOrEmpty(dataRecord.AccountNumber);

					case nameof(RFSessionDataModel.AccountName):
						return !String.IsNullOrEmpty(dataRecord.AccountName);

					case nameof(RFSessionDataModel.Debit):
						return dataRecord.Debit != decimal.Zero;

					case nameof(RFSessionDataModel.Credit):
						return dataRecord.Credit != decimal.Zero;

					case nameof(RFSessionDataModel.JobIdentifier):
						return !String.IsNullOrEmpty(dataRecord.JobIdentifier);

					case nameof(RFSessionDataModel.SubJobOf):
						return !String.IsNullOrEmpty(dataRecord.SubJobOf);

					case nameof(RFSessionDataModel.JobName):
						return !String.IsNullOrEmpty(dataRecord.JobName);

					case nameof(RFSessionDataModel.JobDescription):
						return !String.IsNullOrEmpty(dataRecord.JobDescription);

					case nameof(RFSessionDataModel.JobContact):
						return !String.IsNullOrEmpty(dataRecord.JobContact);

					case nameof(RFSessionDataModel.PercentCompleted):
						return !String.IsNullOrEmpty(dataRecord.PercentCompleted);

					case nameof(RFSessionDataModel.StartDate):
						return dataRecord.StartDate.HasValue;

					case nameof(RFSessionDataModel.FinishDate):
						return dataRecord.FinishDate.HasValue;

					case nameof(RFSessionDataModel.JobManager):
						return !String.IsNullOrEmpty(dataRecord.JobManager);

					case nameof(RFSessionDataModel.LinkedCustomer):
						return !String.IsNullOrEmpty(dataRecord.LinkedCustomer);

					case nameof(RFSessionDataModel.JobStatus):
						return !String.IsNullOrEmpty(dataRecord.JobStatus);

					case nameof(RFSessionDataModel.Reimbursable):
						return !String.IsNullOrEmpty(dataRecord.Reimbursable);

					// Matched by a literal name, as in OnReportDrilldown. A null or zero UserID
					// disables the cell.
					case "UserId":
						if (dataRecord.UserID.HasValue)
						{
							return dataRecord.UserID != 0;
						}
						else
						{
							return false;
						}

					case nameof(RFSessionDataModel.SessionDate):
						return dataRecord.SessionDate.HasValue;

					case nameof(RFSessionDataModel.ReconciledDate):
						return dataRecord.ReconciledDate.HasValue;

					case nameof(RFSessionDataModel.Memo):
						return !String.IsNullOrEmpty(dataRecord.Memo);

					case nameof(RFSessionDataModel.Name):
						return !String.IsNullOrEmpty(dataRecord.Name);

					case nameof(RFSessionDataModel.Payee):
						return !String.IsNullOrEmpty(dataRecord.Payee);

					case nameof(RFSessionDataModel.AllocationMemo):
						return !String.IsNullOrEmpty(dataRecord.AllocationMemo);
				}
			}

			return false;
		}
		#endregion Internal Event Handlers

		#region Protected Properties

		/// <summary>
		/// Hides the base property with the session-specific type. The as cast yields null if the
		/// base view model is of another type.
		/// </summary>
		protected new Data.ViewModels.Accounts.SessionDataViewModel DataViewModel
		{
			get { return base.DataViewModel as Data.ViewModels.Accounts.SessionDataViewModel; }
		}

		#endregion Protected Properties
	}
}
