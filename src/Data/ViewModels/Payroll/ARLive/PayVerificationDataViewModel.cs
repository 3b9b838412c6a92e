/*
 * Builds pay-verification rows from lookups carried in a data parameter collection. GetDataModels
 * keeps the first non-null collection it receives and loads from that one from then on. It returns
 * null unless six required keys are present. Otherwise it casts each value and passes them to
 * GetPayRunVerificationViewModelsARLive. Employees, the ribbon view and FilterProperties are each
 * created on first read and then cached. Sorting is by Name, with DisplayIndex and then
 * PayrollCategoryDescription appended.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Projections;
using VALNEVIK.Huxley.API.DTO;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Extensions;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll.ARLive;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive
{
	public class PayVerificationDataViewModel : ReportDataViewModel<RFPayVerificationDataModel>
	{
		/// <summary>
		/// Column names used to build the sort descriptions below.
		/// </summary>
		private const string SortFirstByNameColumn = "Name";
		private const string SortSecondByDisplayIndexColumn = "DisplayIndex";
		private const string SortThirdByPayrollCategoryDescriptionColumn = "PayrollCategoryDescription";
		/// <summary>
		/// Set once, from the first non-null collection passed to GetDataModels. GetDataParameters
		/// hands it back.
		/// </summary>
		private RFDataParameterCollection _dataParameters;
		/// <summary>
		/// Filled on the first read of Employees that has a view to read from.
		/// </summary>
		private IEnumerable<int> _employees;
		private Microsoft.Windows.Controls.Ribbon.IRibbonControl _primaryFilterView;
		private PayVerificationFilterProperties _filterProperties;

		public PayVerificationDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters) : base(context, reportParameters)
		{
		}

		protected override ObservableCollection<RFPayVerificationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// Only the first non-null collection is stored. A later call with a different
			// collection still loads from the stored one.
			if (_dataParameters == null)
			{
				_dataParameters = dataParameters;
			}

			// All six keys must be present. EmployeePayrollDetailsByEmployeeId is read below but
			// is not part of this check.
			if (_dataParameters == null || 
				!_dataParameters.ContainsKey("PayrollCategories") ||
				!_dataParameters.ContainsKey("EmployeePaymentTemplates") || 
				!_dataParameters.ContainsKey("PayRun") ||
				!_dataParameters.ContainsKey("CardsLookup") || 
				!_dataParameters.ContainsKey("EmploymentClassificationLookups") ||
				!_dataParameters.ContainsKey("JobsLookup"))
			{
				// If any key is missing, the result is null rather than an empty collection.
				return null;
			}

			// Values are stored as object and cast here. A value of a different type throws
			// InvalidCastException.
			var payrollCategories = (IDictionary<int, IPayrollCategoryProjection>)_dataParameters.GetValue<string, object>("PayrollCategories", () => null, false);
			var employeePayrollDetailModels = (IDictionary<int, IEmployeePayrollDetailProjection>)_dataParameters.GetValue<string, object>("EmployeePayrollDetailsByEmployeeId", () => null, false);

			var employeePaymentTemplates = (IList<IEmployeePaymentTemplate>)_dataParameters.GetValue<string, object>("EmployeePaymentTemplates", () => null, false);
			var payRun = (IPayRun)_dataParameters.GetValue<string, object>("PayRun", () => null, false);
			var cardLookups = (IDictionary<int, ICardLookup>)_dataParameters.GetValue<string, object>("CardsLookup", () => null, false);
			var employmentClassificationLookups = (IDictionary<int, IEmploymentClassificationLookup>)_dataParameters.GetValue<string, object>("EmploymentClassificationLookups", () => null, false);
			var jobLookups = (IDictionary<int, IJobLookup>)_dataParameters.GetValue<string, object>("JobsLookup", () => null, false);

			return new ObservableCollection<RFPayVerificationDataModel>(
				RFDataViewModelFactory.GetPayRunVerificationViewModelsARLive(payRun, cardLookups, employmentClassificationLookups, jobLookups, payrollCategories, employeePayrollDetailModels, employeePaymentTemplates));
		}

		/// <summary>
		/// Before the first load (the report opened empty) the report's own parameters, so Refresh
		/// loads with them.
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			return _dataParameters ?? DataParameters;
		}

		/// <summary>
		/// Takes the Id of each row's EmployeeDetails as RFDataModel. After the first successful
		/// read the array does not change, even when the data changes. If DataCollectionView is
		/// null, the result is null and the next read tries again.
		/// </summary>
		public IEnumerable<int> Employees => _employees ?? (_employees = DataCollectionView?.SourceCollection.OfType<RFPayVerificationDataModel>().Select(e => ((RFDataModel)e.EmployeeDetails).Id).ToArray());

		/// <summary>
		/// Sorts by Name, ascending.
		/// </summary>
		public override SortDescriptionCollection GetDefaultSorting()
		{
			return new SortDescriptionCollection { new SortDescription(SortFirstByNameColumn, ListSortDirection.Ascending) };
		}

		/// <summary>
		/// Returns a new collection on each call, so callers cannot change a shared instance.
		/// </summary>
		public static SortDescriptionCollection StaticSortDescriptors()
		{
			return(new SortDescriptionCollection { new SortDescription(SortSecondByDisplayIndexColumn, ListSortDirection.Ascending),	new SortDescription(SortThirdByPayrollCategoryDescriptionColumn, ListSortDirection.Ascending) });
		}

		/// <summary>
		/// The descriptions are appended after those already on the view. If Name is already there,
		/// the order becomes Name, then DisplayIndex, then PayrollCategoryDescription.
		/// </summary>
		protected override void OnSorting()
		{
			StaticSortDescriptors().ForEach(sortDescription => DataCollectionView.SortDescriptions.Add(sortDescription));
		}

		/// <summary>
		/// Created with this view model on first access, then reused.
		/// </summary>
		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView => _primaryFilterView ?? (_primaryFilterView = new PayVerificationFilterRibbonView(this));

		/// <summary>
		/// The base class sees the same instance that FilterProperties returns.
		/// </summary>
		public override ReportFilterProperties<RFPayVerificationDataModel> BaseFilterProperties => FilterProperties;

		public PayVerificationFilterProperties FilterProperties => _filterProperties ?? (_filterProperties = new PayVerificationFilterProperties());

		/// <summary>
		/// Clears the Employees filter first, then runs the base reset.
		/// </summary>
		public override void ResetFilters()
		{
			FilterProperties.ResetFilters();
			base.ResetFilters();
		}
	}
}
