/*
 * Loads and filters the rows of the account summary report. GetDataModels fetches every summary
 * row from RFDataViewModelFactory without passing any parameters. From the supplied parameters it
 * only reads INCLUDEACCOUNTNUMBER, which it copies into the public IncludeAccountNumbers field.
 * The ribbon view and the AccountSummaryFilterProperties instance are each created on first access
 * and then reused. BaseFilterProperties hands that same instance to the base class.
 * AccountSummaryFilterProperties builds its predicate from a level ceiling and an inactive-account
 * switch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;

using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
	public class AccountSummaryDataViewModel : ReportDataViewModel<RFAccountSummaryDataModel>
	{
		/// <summary>
		/// Set from the INCLUDEACCOUNTNUMBER parameter on each load. It keeps its previous value
		/// when that key is absent.
		/// </summary>
		public bool IncludeAccountNumbers = false;

		private IRibbonControl _primaryFilterView;
        private AccountSummaryFilterProperties _accountSummaryFilterProperties;

		public AccountSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
			: base(context, accountParams)
		{
		}

		protected override ObservableCollection<RFAccountSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			IEnumerable<RFAccountSummaryDataModel> viewModels = RFDataViewModelFactory.GetAccountSummaryViewModels();

			if (dataParameters != null && dataParameters.ContainsKey("INCLUDEACCOUNTNUMBER"))
			{
				// The unboxing cast requires the stored value to be a bool. Any other type throws
				// InvalidCastException here.
				IncludeAccountNumbers = (bool)dataParameters["INCLUDEACCOUNTNUMBER"];
			}

			return new ObservableCollection<RFAccountSummaryDataModel>(viewModels);
		}

		/// <summary>
		/// INCLUDEACCOUNTNUMBER comes from the host's parameters, so Refresh loads with the report's own.
		/// </summary>
		public override RFDataParameterCollection GetDataParameters()
		{
			return DataParameters;
		}

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				// Created on first access only, so every caller gets the same ribbon view
				// instance.
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new AccountSummaryFilterRibbonView(this);
				}

				return _primaryFilterView;
			}
		}

        public override void ResetFilters()
        {
            // Restores the level and inactive defaults first, then lets the base class run its own
            // reset.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override ReportFilterProperties<RFAccountSummaryDataModel> BaseFilterProperties
        {
            // Returns the same object as FilterPropertyProvider, so changes made through either
            // property are seen by both.
            get { return FilterPropertyProvider; }
        }

        public AccountSummaryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_accountSummaryFilterProperties == null)
                    _accountSummaryFilterProperties = new AccountSummaryFilterProperties();

                return _accountSummaryFilterProperties;
            }
        }

        /// <summary>
        /// Gets the default sorting
        /// </summary>
        /// <returns></returns>
		public override SortDescriptionCollection GetDefaultSorting()
		{
			// Default sorting is currently type then account number
			SortDescriptionCollection defaultSortDescriptions = new SortDescriptionCollection();
			// Account type is the primary order. Formatted account number breaks ties within a
			// type.
			defaultSortDescriptions.Add(new SortDescription("AccountType", ListSortDirection.Ascending));
			defaultSortDescriptions.Add(new SortDescription("FormattedAccountNumber", ListSortDirection.Ascending));

			return defaultSortDescriptions;
		}
	}

    /// <summary>
    /// Filter Properties for the Account Summary data view model
    /// </summary>
    [System.Serializable]
    public class AccountSummaryFilterProperties : ReportFilterProperties<RFAccountSummaryDataModel>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AccountSummaryFilterProperties()
            : base()
        {
            // A level of 4 adds no level clause and inactive accounts are included, so HasFilters
            // is false right after construction.
            LevelFilter = 4;
            IncludeInActive = true;
        }

		/// <summary>
		/// Resets the filters to their default search values
		/// </summary>
		public override void ResetFilters()
		{
			// Uses the same values as the constructor, so HasFilters reads false after a reset.
			LevelFilter = 4;
			IncludeInActive = true;
		}

		/// <summary>
		/// Builds the filters
		/// </summary>
		/// <returns></returns>
		protected override Expression<Func<RFAccountSummaryDataModel, bool>> BuildFilters()
		{
			// Starts from an always-true predicate, so with the defaults every row passes. Each
			// active option ANDs one more clause onto it.
			var filter = PredicateBuilder.True<RFAccountSummaryDataModel>();

			if (this.LevelFilter < 4)
			{
				// Example: LevelFilter 2 keeps only rows whose Level is at most 2. The lambda
				// captures this, so LevelFilter is read when the predicate runs.
				filter = filter.And(a => a.Level <= this.LevelFilter);
			}

			if (!this.IncludeInActive)
			{
				// When inactive accounts are excluded, only rows whose IsVisible is true remain.
				filter = filter.And(a => a.IsVisible == true);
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
				// Compares both properties against their constructor defaults.
				return this.LevelFilter != 4 || IncludeInActive != true;
			}
		}

        /// <summary>
        /// Filter account levels 
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Boolean)]
        public int LevelFilter { get; set; }


        /// <summary>
        /// Specifies whether to include inactive accounts or not
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Boolean)]
        public bool IncludeInActive { get; set; }
	}
}
