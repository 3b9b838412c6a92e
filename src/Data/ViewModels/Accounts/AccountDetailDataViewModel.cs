using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Constant;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{	
	/// <summary>
	/// Data view model for the account listing report
	/// </summary>
	public class AccountDetailDataViewModel : ReportDataViewModel<RFAccountSummaryDataModel>
	{
		/// <summary>
		/// Report model for the account detail list as at a date, with a period 13 option taken
		/// from the primary ribbon view.
		/// </summary>
		private IRibbonControl _primaryFilterView;
		private ReportAsOfDateFilter _DateFilter;

        private AccountDetailFilterProperties _accountDetailFilterProperties;
        private AccountDetailReportDataViewProperties _accountDetailReportDataViewProperties;

        public const string INCLUDE_SUBTOTALS = "IncludeSubTotals";
        private const string AS_OF_DATE_DATAPARAM = "ASOFDATE";
        private const string THIRTEEN_OPTION_DATAPARAM = "13OPTION";

		/// <summary>
		/// Constructor
		/// </summary>
        public AccountDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
			// Read and discarded like the other report models; only the getter's effect, if any,
			// is wanted.
			var presumeReportIsSampling = this.PresumeReportIsSampling;
		}

        /// <summary>
        /// Get the data collection from the server connection
        /// </summary>
        /// <param name="dataParameters"></param>
        /// <returns></returns>
        protected override ObservableCollection<RFAccountSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Both the as-of date and the period 13 option must be present, otherwise the whole
            // set is rebuilt from the ribbon controls.
            if (dataParameters == null || (!dataParameters.ContainsKey(AS_OF_DATE_DATAPARAM) ||
                                           !dataParameters.ContainsKey(THIRTEEN_OPTION_DATAPARAM)))
            {
                dataParameters = this.GetDataParameters();
            }

            DateTime asOfDate = GetReportParameter(AS_OF_DATE_DATAPARAM, DateUtility.TodayForClient());
            // No default is given, so a missing option yields whatever GetReportParameter returns
            // for the enum.
            Period13Options period13Option = GetReportParameter<Period13Options>(THIRTEEN_OPTION_DATAPARAM);

            return new ObservableCollection<RFAccountSummaryDataModel>(RFDataViewModelFactory.GetAccountDetailViewModels(asOfDate, period13Option));
        }

		/// <summary>
		/// Accesses all data points for various data
		/// </summary>
		/// <returns></returns>
        public override RFDataParameterCollection GetDataParameters()
		{
            SetReportParameter(AS_OF_DATE_DATAPARAM, DateFilter.AsOfDate);
            // The cast assumes PrimaryFiltersRibbonView is always an
            // AccountDetailFilterRibbonView, which this class guarantees by creating it lazily as
            // one. This also forces the ribbon view to be created.
            SetReportParameter(THIRTEEN_OPTION_DATAPARAM, ((AccountDetailFilterRibbonView)PrimaryFiltersRibbonView).Period13Option);
			return this.DataParameters;
		}

		protected override void OnSorting()
		{
			// User sorting is kept but always grouped by account type first. With no sort at all,
			// the defaults (type, then formatted number) are applied instead.
			if (this.DataCollectionView.SortDescriptions.Count > 0)
			{
				//Always look for 'Account Type' and if it is not in the sorting, add it to position 0
				if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "AccountType"))
				{
					// Insert at index 0 makes AccountType the primary key; any user sort becomes
					// secondary within each type.
					this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("AccountType", ListSortDirection.Ascending));
				}
			}
			else
			{
				this.DefaultSortingWhenNoSorting();
			}
		}

        /// <summary>
        /// The default sorting to return as a collection
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Default sorting is currently account type, account number
            SortDescriptionCollection defaultSortDescriptions = new SortDescriptionCollection();
            defaultSortDescriptions.Add(new SortDescription("AccountType", ListSortDirection.Ascending));
            defaultSortDescriptions.Add(new SortDescription("FormattedAccountNumber", ListSortDirection.Ascending));

            return defaultSortDescriptions;
        }

		/// <summary>
		/// The primary filter view to be displayed in the Ribbon
		/// </summary>
		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new AccountDetailFilterRibbonView(this);
				}

				return _primaryFilterView;
			}
		}

		/// <summary>
		/// The date range filter view to be displayed in the Ribbon
		/// </summary>
		public override IRibbonControl DateRangeFilterView
		{
			get
			{
				return this.DateFilter;
			}
		}

		/// <summary>
		/// The date range filter itself
		/// </summary>
		public ReportAsOfDateFilter DateFilter
		{
			get
			{
				if (_DateFilter == null)
				{
                    IList<DateRestrictionType> restrictionTypes = new List<DateRestrictionType>();
                    restrictionTypes.Add(DateRestrictionType.FiscalYears);
                    // Order matters: the fiscal year restriction is listed first, and the period
                    // restriction must stay last.
                    restrictionTypes.Add(DateRestrictionType.Period); //Period restriction must always be applied last.

					_DateFilter = new ReportAsOfDateFilter(this);
                    _DateFilter.DateRestrictions = restrictionTypes;
                    // The default (client today) is set before InitialiseDate, so the filter has a
                    // fallback if the stored as-of date is absent.
                    _DateFilter.SetDefaultDate(DateUtility.TodayForClient());
					_DateFilter.InitialiseDate(GetReportParameter(AS_OF_DATE_DATAPARAM, DateUtility.TodayForClient()), this.PresumeReportIsSampling);
				}

				return _DateFilter;
			}
		}

        public DateTime? AsOf
        {
            get
            {
                return this.DateFilter.AsOfDate;
            }
        }

        public Period13Options P13Option
        {
            get
            {
                // This creates the ribbon view if needed and relies on it being an
                // AccountDetailFilterRibbonView.
                return ((AccountDetailFilterRibbonView)this.PrimaryFiltersRibbonView).Period13Option;
            }
        }

        public override ReportFilterProperties<RFAccountSummaryDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public AccountDetailFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_accountDetailFilterProperties == null)
                    _accountDetailFilterProperties = new AccountDetailFilterProperties();

                return _accountDetailFilterProperties;
            }
        }

        public override ReportDataViewProperties<RFAccountSummaryDataModel> BaseDataViewProperties
        {
            get { return DataViewProperties; }
        }

        public AccountDetailReportDataViewProperties DataViewProperties
        {
            get
            {
                if (_accountDetailReportDataViewProperties == null)
                    _accountDetailReportDataViewProperties = new AccountDetailReportDataViewProperties();

                return _accountDetailReportDataViewProperties;
            }
        }
	}

    #region Filter Props

    /// <summary>
    /// Filter Properties for the Account Detail data view model
    /// </summary>
    [Serializable]
    public class AccountDetailFilterProperties : AccountSummaryFilterProperties
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AccountDetailFilterProperties()
            : base()
        {
            // The base constructor has already set level 4 and inactive included; these add the
            // detail defaults: no account or tax code limits, zero balances hidden, header
            // accounts shown.
            this.AccountFilters = null;
            this.TaxCodeFilters = null;
            this.IncludeZeroBalance = false;
            this.DetailOnly = false;
        }

        /// <summary>
        /// Resets the filters to their default search values
        /// </summary>
        public override void ResetFilters()
        {
            // The base reset runs first so the level and inactive defaults are restored along with
            // the detail ones.
            base.ResetFilters();

            this.AccountFilters = null;
            this.TaxCodeFilters = null;
            this.IncludeZeroBalance = false;
            this.DetailOnly = false;
        }

		/// <summary>
		/// Builds the filters
		/// </summary>
		/// <returns></returns>
		protected override Expression<Func<RFAccountSummaryDataModel, bool>> BuildFilters()
		{
            // Starts from the summary filters (level, inactive), so detail rows are narrowed by
            // both.
            var filter = base.BuildFilters();

            if (this.AccountFilters != null && this.AccountFilters.Count() > 0)
			{
				// The list is captured by reference in the expression; changing AccountFilters
				// later changes what an already built filter matches.
				filter = filter.And(a => this.AccountFilters.Contains(a.Id));
			}

            if (this.TaxCodeFilters != null && this.TaxCodeFilters.Count() > 0)
			{
				// Accounts without a tax code are treated as tax code 0, so they match only if 0
				// is in the list.
				filter = filter.And(a => this.TaxCodeFilters.Contains(a.TaxCodeId ?? 0));
			}

			if (!this.IncludeZeroBalance)
			{
				// Zero balances are hidden by default (IncludeZeroBalance false), which unlike the
				// other flags does not mark HasFilters.
				filter = filter.And(a => a.CurrentBalance != 0);
			}

            if (this.DetailOnly)
            {
                filter = filter.And(a => a.IsHeader == false);
            }

			return filter;
		}

        /// <summary>
        /// Returns if there are any filters on the view model
        /// </summary>
        public override bool HasFilters
        {
            get 
            {
                // Setting IncludeZeroBalance to true, the non-default, counts as a filter; an
                // empty but non-null list also counts.
                return base.HasFilters ||
					this.IncludeZeroBalance || this.DetailOnly ||
					this.AccountFilters != null || this.TaxCodeFilters != null;
            }
        }

        /// <summary>
        /// The accounts to filter by
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Boolean)]
        public IEnumerable<int> AccountFilters { get; set; }

        /// <summary>
        /// The tax codes to filter by
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Boolean)]
        public IEnumerable<int> TaxCodeFilters { get; set; }
        
        /// <summary>
        /// Specifies whether to show zero balances
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Boolean)]
        public bool IncludeZeroBalance { get; set; }

        /// <summary>
        /// Specifies whether to show the detailed accounts only
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Boolean)]
        public bool DetailOnly { get; set; }
	}
	#endregion

    #region Report Data View

    /// <summary>
    /// Report Data View Properties specific to the Account Detail view model
    /// </summary>
    [Serializable]
    public class AccountDetailReportDataViewProperties : ReportDataViewProperties<RFAccountSummaryDataModel>, ISerializable
    {
        private bool _showSubTotals;

        /// <summary>
        /// Constructor
        /// </summary>
        public AccountDetailReportDataViewProperties()
            : base()
        {
            _showSubTotals = false;
        }

        /// <summary>
        /// General constructor to support the ISerializable interface
        /// </summary>
        /// <param name="oInfo"></param>
        /// <param name="oContext"></param>
        public AccountDetailReportDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            // Only ShowSubTotals is read back; base class state is not restored through this
            // constructor, nor written by GetObjectData.
            this.ShowSubTotals = (bool)oInfo.GetValue("ShowSubTotals", typeof(bool));
        }

        /// <summary>
        /// Gets the object data
        /// </summary>
        /// <param name="oInfo"></param>
        /// <param name="context"></param>
        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue("ShowSubTotals", this.ShowSubTotals);
        }

        /// <summary>
        /// Resets the view properties to their default values
        /// </summary>
        public override void ResetFilters()
        {
            this.ShowSubTotals = false;
        }

        public override bool HasFilters
        {
            get
            {
                // Subtotals on count as an active view setting; off is the default.
                return ShowSubTotals;
            }
        }

        /// <summary>
        /// Gets whether to include the subtotals on the account detail report
        /// </summary>
        public bool ShowSubTotals
        {
            get { return _showSubTotals; }
            set
            {
                if (_showSubTotals != value)
                {
                    _showSubTotals = value;
                }
            }
        }
    }

    #endregion
}
