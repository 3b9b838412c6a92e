/*
 * Loads the activity slip detail report's time-billing rows, prepares their display strings, and
 * keeps the grid's sort order in step with the chosen subtotal grouping. GetDataModels restores
 * the filter provider from the report parameters, fetches rows for the start and end dates, and
 * copies them into the collection the grid shows. It then fills each row's View text through
 * UpdateViewData. GetDataParameters writes the provider and the ribbon's subtotal choices back, so
 * they round-trip between runs. OnSorting reads the ribbon's subtotal controls and uses
 * oldSubTotalBy to remember which grouping sort it last inserted, so that sort can be removed when
 * the choice changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling {
	public class ActivitySlipDetailDataViewModel : BaseTimeBillingDataViewModel{
		#region Private Fields

		/// <summary>
		/// Set only by PrimaryFiltersView on first read; while it is null, OnSorting treats
		/// subtotalling as switched off.
		/// </summary>
		protected ActivitySlipFilterRibbonView _primaryFilterView;
		private ActivitySlipDetailAdditionalFilters _additionalFiltersView;
		private ActivitySlipDetailDataViewProperties _dataViewProperties;
		private ActivitySlipFilterProperties _filterPropertyProvider;

		/// <summary>
		/// Every row loaded for the date range; starts empty and keeps its previous rows when a
		/// load is skipped.
		/// </summary>
		protected IEnumerable<RFActivityLogBaseDataModel> OriginalDataModels {
			get;
			set;
		}
		/// <summary>
		/// The collection returned to the grid. It holds references to the same row objects as
		/// OriginalDataModels, so UpdateViewData's changes show in both.
		/// </summary>
		protected ObservableCollection<RFActivityLogBaseDataModel> FilteredDataModels {
			get;
			set;
		}

		/// <summary>
		/// Names the grouping sort this class last inserted: "Employee", "Customer", "Job", or
		/// empty for none.
		/// </summary>
		private string oldSubTotalBy = string.Empty;

		#endregion
		#region Constructors

		public ActivitySlipDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters) {
			this.OriginalDataModels = new List<RFActivityLogBaseDataModel>();
			this.FilteredDataModels = new ObservableCollection<RFActivityLogBaseDataModel>();
		}

		#endregion
		#region BaseReportDataViewModel Members

		protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters) {
			// Restores the provider saved by GetDataParameters under the same key, or starts with
			// a new one holding default choices.
			this._filterPropertyProvider = this.GetReportParameter("FilterPropertyProvider", new ActivitySlipFilterProperties());

			// Rows are fetched only for a non-sampling run with parameters and both dates.
			// Otherwise OriginalDataModels keeps what it had, which is an empty list on the first
			// call.
			if (!this.PresumeReportIsSampling && dataParameters != null) {
				if (this.StartDate.HasValue && this.EndDate.HasValue) {
					this.OriginalDataModels = RFDataViewModelFactory.GetTimeBillingSummary(this.StartDate.Value, this.EndDate.Value);
				}
			}

			// A new collection on each call, holding every loaded row; the grid gets this one, not
			// OriginalDataModels.
			this.FilteredDataModels = new ObservableCollection<RFActivityLogBaseDataModel>(this.OriginalDataModels);

			this.UpdateViewData();

			return this.FilteredDataModels;
		}

		public override RFDataParameterCollection GetDataParameters() {
		    base.GetDataParameters();

			// Same key that GetDataModels reads, so the filter choices survive to the next load.
			this.SetReportParameter("FilterPropertyProvider", this._filterPropertyProvider);

			// The subtotal values are written only when the ribbon is the slip ribbon; with any
			// other ribbon these two parameters are not set.
			if (this.PrimaryFiltersRibbonView is ActivitySlipFilterRibbonView primaryFilters) {
				this.SetReportParameter("SUBTOTALBY", primaryFilters.cmbSubtotalBy.SelectedValue);
				this.SetReportParameter("SUBTOTALBYGROUP", primaryFilters.chkSubtotalby.IsChecked);
			}

			return base.DataParameters;
		}

		/// <summary>
		/// Fills each row's display strings in place and does nothing for a null or empty
		/// collection. Time-only columns need ActivityType.Time, estimate columns need
		/// ActivityStatus.FinishEstimate, and the hour adjustment columns need both; any other row
		/// shows the not-available text. For example, a Time row whose status is not FinishEstimate
		/// gets hours and costs but shows not-available in every amount column.
		/// </summary>
		protected virtual void UpdateViewData() {
			if (this.FilteredDataModels != null && this.FilteredDataModels.Any()) {
				string unavailable = RFStrings.Report_Text_NotAvailable;

				foreach (var row in this.FilteredDataModels) {
					bool isTime = row.ActivityType == ActivityType.Time;
					bool isFinishestimate = row.ActivityStatus == ActivityStatus.FinishEstimate;

					row.ViewUnits = DecimalConverter.Convert(row.Units, null);
					// Unit cost also needs employee details, because the value comes from the
					// employee's cost per hour.
					row.ViewUnitCost = isTime && row.EmployeeDetails != null ? row.EmployeeDetails.CostPerHour.FormatCurrency(false) : unavailable;
					row.ViewEstCost = isTime ? row.EstCost.FormatCurrency(false) : unavailable;
					row.ViewEstProfit = isTime ? row.EstProfit.FormatCurrency(false) : unavailable;
					row.ViewAdjustNo = isFinishestimate ? DecimalConverter.Convert(row.AdjustNo, null) : unavailable;
					row.ViewBillableNo = isFinishestimate ? DecimalConverter.Convert(row.BillableNo, null) : unavailable;
					row.ViewBilledNo = isFinishestimate ? DecimalConverter.Convert(row.BilledNo, null) : unavailable;
					row.ViewBalanceNo = isFinishestimate ? DecimalConverter.Convert(row.BalanceNo, null) : unavailable;
					row.ViewAmount = isFinishestimate ? row.Amount.FormatCurrency(false) : unavailable;
					row.ViewAdjustAmount = isFinishestimate ? row.AdjustAmount.FormatCurrency(false) : unavailable;
					row.ViewBillableAmount = isFinishestimate ? row.BillableAmount.FormatCurrency(false) : unavailable;
					row.ViewBilledAmount = isFinishestimate ? row.BilledAmount.FormatCurrency(false) : unavailable;
					row.ViewBalanceAmount = isFinishestimate ? row.BalanceAmount.FormatCurrency(false) : unavailable;
					// Percent complete depends only on the job, and shows an empty string rather
					// than the not-available text when there is no job.
					row.ViewPerComplete = row.JobDetails != null ? PercentageConverter.Convert(row.JobDetails.PerComplete, null) : string.Empty;
					row.ViewRate = isFinishestimate ? row.Rate.FormatCurrency(false) : unavailable;
					row.ViewHours = isTime ? DecimalConverter.Convert(row.Hours, null) : unavailable;
					row.ViewAdjustHours = (isTime && isFinishestimate) ? DecimalConverter.Convert(row.AdjustHours, null) : unavailable;
					// Billed hours show an empty string even when the row qualifies; only the
					// other two hour columns carry a number.
					row.ViewBilledHours = (isTime && isFinishestimate) ? string.Empty : unavailable;
					row.ViewBalanceHours = (isTime && isFinishestimate) ? DecimalConverter.Convert(row.BalanceHours, null) : unavailable;
				}
			}
		}

		#endregion
		#region BaseDataViewModel Members

		/// <summary>
		/// Reshapes the sort list after each user sort: ActivityIdentifier at index 0, then the
		/// grouping sort at index 1 when subtotalling by employee, customer or job, then Date.
		/// Example: starting from [Amount] with subtotal by employee and no earlier grouping, the
		/// list becomes [ActivityIdentifier, Amount], then [ActivityIdentifier,
		/// EmployeeDetails.Name, Amount], then [ActivityIdentifier, EmployeeDetails.Name, Date,
		/// Amount], and oldSubTotalBy becomes "Employee".
		/// </summary>
		protected override void OnSorting() {
			if (this.DataCollectionView.SortDescriptions.Count > 0) {
				if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "ActivityIdentifier")) {
					/// Insert default sorting "ActivityIdentifier"
					this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("ActivityIdentifier", ListSortDirection.Ascending));
				}
				if (this._primaryFilterView != null && this._primaryFilterView.chkSubtotalby.IsChecked.GetValueOrDefault()) {
					var sortDateDescription = new SortDescription("Date", ListSortDirection.Ascending);
					// The removals below compare whole SortDescription values. Only an ascending
					// sort on the old property is removed, and one at index 0 is left in place.
					if (this._primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Employee) {
						if (this.oldSubTotalBy.Equals("Customer")) {
							var sortDescription = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
							var index = this.DataCollectionView.SortDescriptions.IndexOf(sortDescription);
							if (index > 0) {
								/// Remove Old Sort (if any)
								this.DataCollectionView.SortDescriptions.Remove(sortDescription);
							}
						} else if (this.oldSubTotalBy.Equals("Job")) {
							var sortDescription = new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending);
							var index = this.DataCollectionView.SortDescriptions.IndexOf(sortDescription);
							if (index > 0) {
								/// Remove Old Sort (if any)
								this.DataCollectionView.SortDescriptions.Remove(sortDescription);
							}
						}

						if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "EmployeeDetails.Name")) {
							/// Insert new Sort at appropriate Index
							this.DataCollectionView.SortDescriptions.Insert(1, new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
						}
						// The inner Any check blocks a second Date sort. So Date is added only
						// when the grouping has just changed to employee and no Date sort exists;
						// re-sorting under the same grouping does not bring back a Date sort the
						// user removed.
						if (this.DataCollectionView.SortDescriptions.Contains(sortDateDescription) || this.oldSubTotalBy != "Employee") {
							/// Insert Date sorting
							if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Date")) {
								/// Insert new Sort at appropriate Index
								this.DataCollectionView.SortDescriptions.Insert(2, new SortDescription("Date", ListSortDirection.Ascending));
							}
						}
						this.oldSubTotalBy = "Employee";
					} else if (this._primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Customer) {
						// The customer and job cases repeat the employee steps with their own
						// property. Each drops the previous grouping sort, inserts its own at
						// index 1, and adds Date at index 2 only when the grouping has just
						// changed.
						if (this.oldSubTotalBy.Equals("Employee")) {
							var sortDescription = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
							var index = this.DataCollectionView.SortDescriptions.IndexOf(sortDescription);
							if (index > 0) {
								/// Remove Old Sort (if any)
								this.DataCollectionView.SortDescriptions.Remove(sortDescription);
							}
						} else if (this.oldSubTotalBy.Equals("Job")) {
							var sortDescription = new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending);
							var index = this.DataCollectionView.SortDescriptions.IndexOf(sortDescription);
							if (index > 0) {
								/// Remove Old Sort (if any)
								this.DataCollectionView.SortDescriptions.Remove(sortDescription);
							}
						}
						if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "CustomerDetails.Name")) {
							/// Insert new Sort at appropriate Index
							this.DataCollectionView.SortDescriptions.Insert(1, new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending));
						}
						if (this.DataCollectionView.SortDescriptions.Contains(sortDateDescription) || this.oldSubTotalBy != "Customer") {
							/// Insert Date sorting
							if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Date")) {
								/// Insert new Sort at appropriate Index
								this.DataCollectionView.SortDescriptions.Insert(2, new SortDescription("Date", ListSortDirection.Ascending));
							}
						}
						this.oldSubTotalBy = "Customer";
					} else if (this._primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Job) {
						if (this.oldSubTotalBy.Equals("Customer")) {
							var sortDescription = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
							var index = this.DataCollectionView.SortDescriptions.IndexOf(sortDescription);
							if (index > 0) {
								/// Remove Old Sort (if any)
								this.DataCollectionView.SortDescriptions.Remove(sortDescription);
							}
						} else if (this.oldSubTotalBy.Equals("Employee")) {
							var sortDescription = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
							var index = this.DataCollectionView.SortDescriptions.IndexOf(sortDescription);
							if (index > 0) {
								/// Remove Old Sort (if any)
								this.DataCollectionView.SortDescriptions.Remove(sortDescription);
							}
						}
						if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "JobDetails.JobNo")) {
							/// Insert new Sort at appropriate Index
							this.DataCollectionView.SortDescriptions.Insert(1, new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending));
						}
						if (this.DataCollectionView.SortDescriptions.Contains(sortDateDescription) || this.oldSubTotalBy != "Job") {
							/// Insert Date sorting
							if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Date")) {
								/// Insert new Sort at appropriate Index
								this.DataCollectionView.SortDescriptions.Insert(2, new SortDescription("Date", ListSortDirection.Ascending));
							}
						}
						this.oldSubTotalBy = "Job";
					} else {
						// Subtotalling is on, but the choice is none of employee, customer or job,
						// such as the Date default. The previous grouping sort is dropped and Date
						// takes index 1.
						string oldSortProperty = this.oldSubTotalBy.Equals("Employee") ? "EmployeeDetails.Name" : this.oldSubTotalBy.Equals("Customer") ? "CustomerDetails.Name" : this.oldSubTotalBy.Equals("Job") ? "JobDetails.JobNo" : null;
						if (oldSortProperty != null) {
							var sortDescription = new SortDescription(oldSortProperty, ListSortDirection.Ascending);
							if (this.DataCollectionView.SortDescriptions.IndexOf(sortDescription) > 0) {
								/// Remove Old Sort (if any)
								this.DataCollectionView.SortDescriptions.Remove(sortDescription);
							}
						}
						if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Date")) {
							/// Insert new Sort at appropriate Index
							this.DataCollectionView.SortDescriptions.Insert(1, new SortDescription("Date", ListSortDirection.Ascending));
						}
						this.oldSubTotalBy = string.Empty;
					}
				} else {
					// Subtotalling is off. Date is put at index 1 if no Date sort exists and a
					// grouping was active, then the old grouping sort is removed. Example:
					// [ActivityIdentifier, EmployeeDetails.Name, Date, Amount] keeps its Date and
					// loses the employee sort, giving [ActivityIdentifier, Date, Amount].
					var sortDescriptionedDate = new SortDescription("Date", ListSortDirection.Ascending);
					if (this.DataCollectionView.SortDescriptions.Contains(sortDescriptionedDate) || this.oldSubTotalBy != string.Empty) {
						if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Date")) {
							/// Insert new Sort at appropriate Index
							this.DataCollectionView.SortDescriptions.Insert(1, new SortDescription("Date", ListSortDirection.Ascending));
						}
					}
					if (this.oldSubTotalBy.Equals("Customer")) {
						var sortDescription = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
						var index = this.DataCollectionView.SortDescriptions.IndexOf(sortDescription);
						if (index > 0) {
							/// Remove Old Sort (if any)
							this.DataCollectionView.SortDescriptions.Remove(sortDescription);
						}
						this.oldSubTotalBy = string.Empty;
					} else if (this.oldSubTotalBy.Equals("Employee")) {
						var sortDescription = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
						var index = this.DataCollectionView.SortDescriptions.IndexOf(sortDescription);
						if (index > 0) {
							/// Remove Old Sort (if any)
							this.DataCollectionView.SortDescriptions.Remove(sortDescription);
						}
						this.oldSubTotalBy = string.Empty;
					} else if (this.oldSubTotalBy.Equals("Job")) {
						var sortDescription = new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending);
						var index = this.DataCollectionView.SortDescriptions.IndexOf(sortDescription);
						if (index > 0) {
							/// Remove Old Sort (if any)
							this.DataCollectionView.SortDescriptions.Remove(sortDescription);
						}
						this.oldSubTotalBy = string.Empty;
					}
				}
			} else {
				this.DefaultSortingWhenNoSorting();
			}
		}

		/// <summary>
		/// The same first two keys that OnSorting keeps when no grouping is active.
		/// </summary>
		public override SortDescriptionCollection GetDefaultSorting() {
			return new SortDescriptionCollection {
													 new SortDescription("ActivityIdentifier", ListSortDirection.Ascending),
													 new SortDescription("Date", ListSortDirection.Ascending)
												 };
		}

		#endregion
		#region BaseTimeBillingViewModel Members

        /// <summary>
        /// Passes through to DataViewProperties; the cast holds for the instance this class's
        /// getter creates.
        /// </summary>
        public SubtotalBy SubtotalByGroup {
            get {
                return ((ActivitySlipDetailDataViewProperties)this.DataViewProperties).SubtotalByGroup;
            }
            set {
                ((ActivitySlipDetailDataViewProperties)this.DataViewProperties).SubtotalByGroup = value;
            }
        }

		//Template Methods
		public override ITimeBillingPrimaryFiltersRibbonView PrimaryFiltersView {
			get {
				// Created on first read and cached; OnSorting reads the subtotal controls from
				// this same instance.
				if (this._primaryFilterView == null) {
					this._primaryFilterView = new ActivitySlipFilterRibbonView(this);
				}

				return this._primaryFilterView;
			}
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView {
			get {
				if (this._additionalFiltersView == null) {
					this._additionalFiltersView = new ActivitySlipDetailAdditionalFilters(this);
				}

				return this._additionalFiltersView;
			}
		}

		public override BaseTimeBillingDataViewProperties DataViewProperties {
			get {
				if (this._dataViewProperties == null) {
					this._dataViewProperties = new ActivitySlipDetailDataViewProperties();
				}

				return this._dataViewProperties;
			}
		}

		public override BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel> FilterPropertyProvider {
			get {
				// GetDataModels may already have set the field from the report parameters; a
				// default provider is created only when none is there.
				if (this._filterPropertyProvider == null) {
					this._filterPropertyProvider = new ActivitySlipFilterProperties();
				}

				return this._filterPropertyProvider;
			}
		}
		#endregion
	}
}
