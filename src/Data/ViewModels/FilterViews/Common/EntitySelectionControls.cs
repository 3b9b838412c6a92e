/*
 * Report filter selection controls and the account selection window. Each control is a subclass of
 * BaseEntitySelectionControl that pairs a data model with a window type. Two of them pass extra
 * state into their window when CreateWin builds it. Three of them (sale customers, currencies and
 * purchase suppliers) back PreSelectedIds with an inheritable dependency property whose change
 * callback may reset the control and then refreshes its label. AccountSelectionWindow supplies the
 * grid columns, the entity name and lookup type, a cached and filtered account list sorted by the
 * user's search-by-name preference, and a search formatter that strips dashes from account
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.HUxley.RF.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.Utilities.Reflection;
using VALNEVIK.Huxley.RF.Data.Models.VALNEVIKEntity;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.VALNEVIKEntity.Banking;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Tax;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.VALNEVIKEntity.Purchases;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.API.Core.CoreModels.ReportAdaptors;
using VALNEVIK.Huxley.RF.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Utils;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
	#region Selection Wrappers

		#region Account Selection
	/// <summary>
	/// User control that facilitates account selection
	/// </summary>
	public class AccountSelectionControl : BaseEntitySelectionControl<RFAccountFilterDataModel, AccountSelectionWindow>, ISelectionControl
	{

	}
		#endregion
        #region Account Detail Selection
        /// <summary>
        /// User control that facilitates account detail selection
        /// </summary>
        public class AccountDetailSelectionControl : BaseEntitySelectionControl<RFAccountFilterDataModel, AccountDetailSelectionWindow>
        {

        }
        #endregion
        #region Bank Account Selection
        /// <summary>
        /// User control that facilitates bank account selection
        /// </summary>
        public class BankAccountSelectionControl : BaseEntitySelectionControl<RFAccountFilterDataModel, BankAccountSelectionWindow>
        {

        }
        #endregion
        #region Payment Method Selection
        /// <summary>
        /// User control that facilitates Payment Method selection
        /// </summary>
        public class PaymentMethodSelectionControl : BaseEntitySelectionControl<RFPaymentMethodDataModel, PaymentMethodSelectionWindow>
        {
        }
        #endregion
        #region MPower Account Selection
        /// <summary>
        /// User control that facilitates MPower Bank Account selection
        /// </summary>
        public class MPowerBankSelectionControl : BaseEntitySelectionControl<RFMPowerBankAccountDataModel, MPowerBankSelectionWindow>
        {
        }
        #endregion
        #region Tax Code Selection
        /// <summary>
        /// User control that facilitates tax code selection
        /// </summary>
        public class TaxCodesSelectionControl : BaseEntitySelectionControl<RFTaxCodeSummaryDataModel, TaxCodeSelectionWindow>
        {
            
        }
        #endregion
        #region Cards Selection
        /// <summary>
        /// User control that facilitates Card selection
        /// </summary>
        public class CardsSelectionControl : BaseEntitySelectionControl<RFCardFilterDataModel, CardsSelectionWindow>, ISelectionControl
        {
            
        }

        /// <summary>
        /// User control that facilitates Card selection
        /// </summary>
        public class BankCardsSelectionControl : BaseEntitySelectionControl<RFCardFilterDataModel, BankCardsSelectionWindow>
        {

        }

        /// <summary>
        /// User control that facilitates Card selection
        /// </summary>
        public class SaleCustomersSelectionControl : BaseEntitySelectionControl<RFCardFilterDataModel, SaleCustomersSelectionWindow>, ISelectionControl
        {
            /// <summary>
            /// Registered with an empty list as the default, so the getter returns an empty
            /// sequence rather than null until a value is set. The Inherits option lets a value set
            /// on an ancestor element flow down the element tree to this control.
            /// </summary>
            public static DependencyProperty PreSelectedIdsProperty = DependencyProperty.Register("PreSelectedIds",
                typeof(System.Collections.Generic.IEnumerable<int>),
                typeof(SaleCustomersSelectionControl),
                new FrameworkPropertyMetadata(new List<int>(), FrameworkPropertyMetadataOptions.Inherits,
                    (o, e) =>
                    {
                        // A null new value always resets the control. A non-null value resets it
                        // only when the value is empty and differs from the old one. For example,
                        // old {3, 5} to new {} resets, while old {} to new {} does not.
                        // UpdateLabel runs after every change, whether or not a reset happened.
                        if (e.NewValue != null)
                        {
                            // The value is not null at this point, and the registration limits it
                            // to IEnumerable<int>, so the as cast yields a sequence here.
                            var value = e.NewValue as System.Collections.Generic.IEnumerable<int>;
                            // A non-empty new value skips the reset branch entirely and only
                            // refreshes the label.
                            if (value != null && !value.Any())
                            {
                                var enumerationValue = e.OldValue as System.Collections.Generic.IEnumerable<int>;
                                // When the new value is empty, SequenceEqual is true only if the
                                // old sequence is empty too. The reset therefore fires when a
                                // non-empty selection is replaced by an empty one. A null old
                                // value never resets here.
                                if (enumerationValue != null && !value.SequenceEqual(enumerationValue))
                                    (o as SaleCustomersSelectionControl)?.ResetControl();
                            }
                        }
                        else
                            (o as SaleCustomersSelectionControl)?.ResetControl();
                        (o as SaleCustomersSelectionControl)?.UpdateLabel();
                    }));

            /// <summary>
            /// Overrides the base member so the value is stored in the dependency property, where
            /// bindings, inheritance and the change callback above all see it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<int> PreSelectedIds
            {
                get
                {
                    // The registered property type limits stored values to IEnumerable<int> or
                    // null, so this cast does not fail.
                    return (System.Collections.Generic.IEnumerable<int>)GetValue(PreSelectedIdsProperty);
                }
                set
                {
                    // SetValue raises the change callback only when the new value differs from the
                    // current one. Assigning the same list instance again neither resets nor
                    // relabels the control.
                    SetValue(PreSelectedIdsProperty, value);
                }
            }
        }

        public class SaleEmployeesSelectionControl : BaseEntitySelectionControl<RFCardFilterDataModel, SaleEmployeesSelectionWindow>
        {

        }
        #endregion
        #region Category Selection
        /// <summary>
        /// User control that facilitates category selection
        /// </summary>
        public class CategoriesSelectionControl : BaseEntitySelectionControl<RFCategoryLookupDataModel, CategoriesSelectionWindow>
        {
            /// <summary>
            /// Whether payroll categories are offered; sale reports turn it off.
            /// </summary>
            public bool IncludePayroll { get; set; } = true;
        }
        #endregion
        #region Jobs Selection
        /// <summary>
        /// User control that facilitates Job selection
        /// </summary>
        public class JobsSelectionControl : BaseEntitySelectionControl<RFJobFilterDataModel, JobsSelectionWindow>, ISelectionControl
        {
            
        }
        /// <summary>
        /// User control that facilitates Job selection
        /// </summary>
        public class AllJobsSelectionControl : BaseEntitySelectionControl<RFJobDataModel, AllJobsSelectionWindow>, ISelectionControl
        {
        }       
        #endregion
        #region Payroll Employees Selection
        /// <summary>
        /// User control that faciliates Employees selection
        /// </summary>
        public class PayrollEmployeesSelectionControl : BaseEntitySelectionControl<RFCardDataModel, PayrollEmployeeSelectionWindow>
        {
            
        }
        /// <summary>
        /// in the case of extra records need to be included in the grid
        /// </summary>
        public class PayrollEmployeesSelectionControlEx : BaseEntitySelectionControl<RFCardDataModel, PayrollEmployeeSelectionWindowEx>
        {
            /// <summary>
            /// Read only inside CreateWin, so a value set after the window has been built is not
            /// passed to that window.
            /// </summary>
            public IEnumerable<int> EmployeesToDisplay { get; set; }
            /// <summary>
            /// The base builds the window, then EmployeesToDisplay is handed to it as
            /// RecordsToDisplay.
            /// </summary>
            protected override BaseEntitySelectionWindow CreateWin()
            {
                // The cast on the next line is direct, so a window of any other type would throw
                // InvalidCastException.
                var win = base.CreateWin();
                ((PayrollEmployeeSelectionWindowEx)win).RecordsToDisplay = EmployeesToDisplay;

                return win;
            }
        }
        #endregion
        #region Employees Selection
        /// <summary>
        /// User control that faciliates Employees selection
        /// </summary>
        public class EmployeesSelectionControl : BaseEntitySelectionControl<RFCardDataModel, EmployeeSelectionWindow>
        {
            
        }
        #endregion
        #region Superannuation Funds Selection
        /// <summary>
        /// User control that faciliates Superannuation Funds selection
        /// </summary>
        public class SuperannuationFundsSelectionControl : BaseEntitySelectionControl<RFSuperannuationFundsDataModel, SuperannuationFundSelectionWindow>
        {
            
        }
        #endregion
        #region Users Selection
        /// <summary>
        /// User control that provides User selection
        /// </summary>
        public class UsersSelectionControl : BaseEntitySelectionControl<RFUserDataModel, UserSelectionWindow>
        {
            
        }
        #endregion
        #region Tax Linked Account Selection
        /// <summary>
        /// User control that faciliates Tax Linked Account Selection
        /// </summary>
        public class TaxLinkedAccountSelectionControl : BaseEntitySelectionControl<RFTaxLinkedAccountDataModel, TaxLinkedAccountSelectionWindow>
        {
            
        }
        #endregion
        #region Superannuation Contribution Type Selection
        /// <summary>
        /// User control that faciliates Superannuation Contribution Type Selection
        /// </summary>
        public class SuperannuationContributionTypeSelectionControl : BaseEntitySelectionControl<RFSuperannuationPayrollCategoryListDataModel, SuperannuationContributionTypeSelectionWindow>
        {
           
        }
        #endregion
        #region Payroll Category Selection
        /// <summary>
        /// User control that facilitates Payroll Category selection
        /// </summary>
        public class PayrollCategoriesSelectionControl : BaseEntitySelectionControl<RFPayrollCategoryLookupDataModel, PayrollCategorySelectionWindow>
        {
           
        }
        #endregion
        /// <summary>
        /// User control that faciliates Payroll Liability Category Type Selection ( only categories with tax tables)
        /// </summary>
        public class PayrollLiabilityCategoryTypeSelectionControl : BaseEntitySelectionControl<RFPayrollCategoryLookupDataModel, PayrollLiabilityCategoryTypeSelectionWindow>
        {
            /// <summary>
            /// Forwarded to the window in CreateWin as the same list reference, so the window sees
            /// later changes made to this list.
            /// </summary>
            public List<int> CategoryTypeList { get;set;}

            /// <summary>
            /// The base builds the window, then the category type list is set on it before it is
            /// returned.
            /// </summary>
            protected override BaseEntitySelectionWindow CreateWin()
            {
                var win = base.CreateWin() as PayrollLiabilityCategoryTypeSelectionWindow;
                win.CategoryTypeList = CategoryTypeList;
                return win;
            }
        }

        /// <summary>
        /// User control that facilitates Payroll Category selection
        /// </summary>
        public class PayrollEntitlementSelectionControl : BaseEntitySelectionControl<RFPayrollCategoryLookupDataModel, PayrollEntitlementSelcetionWindow>
        {
        }
        #region Currencies Selection
        /// <summary>
		/// User control that facilitates Currency selection
		/// </summary>
		public class CurrenciesSelectionControl : BaseEntitySelectionControl<RFCurrencyDataModel, CurrencySelectionWindow>, ISelectionControl
		{
            /// <summary>
            /// The default here is null, unlike the sale customers control, so PreSelectedIds
            /// returns null until it is set. The value is inherited down the element tree.
            /// </summary>
            public static DependencyProperty PreSelectedIdsProperty = DependencyProperty.Register("PreSelectedIds",
                typeof(System.Collections.Generic.IEnumerable<int>),
                typeof(CurrenciesSelectionControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits,
                    (o, e) =>
                    {
                        // Any null or empty new value resets the control, whatever the old value
                        // was. For example, a new empty list that replaces another empty list
                        // instance still resets. A non-empty value only refreshes the label.
                        if (e.NewValue != null)
                        {
                            var value = e.NewValue as System.Collections.Generic.IEnumerable<int>;
                            if (value != null && !value.Any())
                                (o as CurrenciesSelectionControl)?.ResetControl();
                        }
                        else
                            (o as CurrenciesSelectionControl)?.ResetControl();
                        (o as CurrenciesSelectionControl)?.UpdateLabel();
                    }));

            /// <summary>
            /// Routes the base member through the dependency property so that setting it triggers
            /// the reset-and-relabel callback.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<int> PreSelectedIds
            {
                get
                {
                    // Values are restricted to IEnumerable<int> or null by the registration, so
                    // the cast holds.
                    return (System.Collections.Generic.IEnumerable<int>)GetValue(PreSelectedIdsProperty);
                }
                set
                {
                    SetValue(PreSelectedIdsProperty, value);
                }
            }
		}		
	#endregion
        #region Referral Sources Selection
        /// <summary>
        /// User control that facilitates Referral Source selection
        /// </summary>
        public class ReferralSourcesSelectionControl : BaseEntitySelectionControl<RFReferralSourceDataModel, ReferralSourceSelectionWindow>
        {
           
        }
        #endregion
        #region Shipping Methods Selection
        /// <summary>
        /// User control that facilitates Shipping Method selection
        /// </summary>
        public class ShippingMethodsSelectionControl : BaseEntitySelectionControl<RFShippingMethodDataModel, ShippingMethodSelectionWindow>
        {
            
        }
        #endregion
        #region Locations Selection
        /// <summary>
        /// User control that facilitates Locations selection
        /// </summary>
        public class LocationsSelectionControl : BaseEntitySelectionControl<RFLocationsListDataModel, LocationsSelectionWindow>
        {
            
        }
        #endregion
        #region Items Selection
        /// <summary>
        /// User control that facilitates item selection
        /// </summary>
        public class ItemsSelectionControl : BaseEntitySelectionControl<RFItemLookupDataModel, ItemsSelectionWindow>, ISelectionControl
        {
           
        }
        #endregion
        #region Activity Selection
        /// <summary>
        /// User control that facilitates activity selection
        /// </summary>
        public class ActivitiesSelectionControl : BaseEntitySelectionControl<RFActivityFilterDataModel, ActivitiesSelectionWindow>
        {
           
        }
        #endregion
        #region Sales Item Selection
        /// <summary>
        /// User control that facilitates Sales Item selection
        /// </summary>
        public class SalesItemsSelectionControl : BaseEntitySelectionControl<RFItemLookupDataModel, SalesItemsSelectionWindow>
        {
            
        }
        #endregion
        #region Purchases Supplier selection
        /// <summary>
		/// User control that facilitates Purchases Supplier selection
		/// </summary>
		public class PurchasesSupplierSelectionControl : BaseEntitySelectionControl<RFCardFilterDataModel, PurchasesSupplierSelectionWindow>
		{
            /// <summary>
            /// Same pattern as the currencies control: the default is null, the value is
            /// inheritable, and a null or empty value resets the selection.
            /// </summary>
            public static DependencyProperty PreSelectedIdsProperty = DependencyProperty.Register("PreSelectedIds",
                typeof(System.Collections.Generic.IEnumerable<int>),
                typeof(PurchasesSupplierSelectionControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits,
                    (o, e) =>
                    {
                        // Any null or empty supplier list resets the control. For example, going
                        // from {7} to {} resets, while going to {7, 9} only updates the label.
                        if (e.NewValue != null)
                        {
                            var value = e.NewValue as System.Collections.Generic.IEnumerable<int>;
                            if (value != null && !value.Any())
                                (o as PurchasesSupplierSelectionControl)?.ResetControl();
                        }
                        else
                            (o as PurchasesSupplierSelectionControl)?.ResetControl();
                        (o as PurchasesSupplierSelectionControl)?.UpdateLabel();
                    }));

            /// <summary>
            /// Backed by the dependency property so that assigning ids runs the callback above.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<int> PreSelectedIds
            {
                get
                {
                    return (System.Collections.Generic.IEnumerable<int>)GetValue(PreSelectedIdsProperty);
                }
                set
                {
                    SetValue(PreSelectedIdsProperty, value);
                }
            }
		}		
		#endregion

        #region Purchases Item selection
        /// <summary>
        /// User control that facilitates Purchases Item selection
        /// </summary>
        public class PurchasesItemsSelectionControl : BaseEntitySelectionControl<RFItemLookupDataModel, PurchasesItemsSelectionWindow>
        {
            
        }		
        #endregion

        #region Sales Invoice Selection

        /// <summary>
        /// User control that facilitates Sales Invoice selection
        /// </summary>
        public class SalesInvoiceSelectionControl : BaseEntitySelectionControl<RFSalesInvoiceTransactionsDataModel, SalesInvoiceSelectionWindow>
        {
            
        }		
        #endregion
        #region Purchase Bill Selection

        /// <summary>
        /// User control that facilitates Purchase Bill selection
        /// </summary>
        public class PurchaseBillSelectionControl : BaseEntitySelectionControl<RFPurchaseBillTransactionsDataModel, PurchaseBillSelectionWindow>
        {
        }
        #endregion

        /// <summary>
        /// User control that faciliates Employees/Supplier selection
        /// </summary>
        public class EmployeeSuppliersSelectionControl : BaseEntitySelectionControl<RFCardFilterDataModel, EmployeeSuppliersSelectionWindow>
        {

        }
    #endregion
    #region Selection Window
        #region Account selection window
	/// <summary>
	/// Account selection window
	/// </summary>
	public class AccountSelectionWindow : BaseEntitySelectionWindow<RFAccountFilterDataModel>
	{
        #region Constructors

        /// <summary>
        /// Without filter parameters, the only filter EntityList applies is the exclusion of
        /// top-level header accounts.
        /// </summary>
        public AccountSelectionWindow() : base()
        {
            
        }
		/// <summary>
		/// The ids are handed to the base constructor as the initial selection.
		/// </summary>
		public AccountSelectionWindow(IEnumerable<int> preSelectedAccountIds) : base(preSelectedAccountIds)
		{
            
		}

        /// <summary>
        /// Chains to the one-argument constructor, then keeps the parameters that EntityList reads
        /// on its first build. A null collection skips all optional filters.
        /// </summary>
        public AccountSelectionWindow(IEnumerable<int> preSelectedAccountIds, RFDataParameterCollection filterParameters)
            : this(preSelectedAccountIds)
        {
            _filterParameters = filterParameters;
        }
        #endregion

		#region Data

        /// <summary>
        /// Filter Parameters type key
        /// </summary>
        public struct ParamKeys
        {
            /// <summary>
            /// The value must be an IEnumerable&lt;SubAccountType&gt;. A value of any other type
            /// leaves the list unfiltered by account type.
            /// </summary>
            public const string AccountTypeFilterIn = "AccountTypeFilterIn";
            /// <summary>
            /// Applied whenever the key is present, whatever its value, even false.
            /// </summary>
            public const string ExcludeHeaderAccounts = "ExcludeHeaderAccounts";
            /// <summary>
            /// Applied only when the value is a boxed bool equal to true.
            /// </summary>
            public const string ExcludeCurrentYearEarningAccount = "ExcludeCurrentYearEarningAccount";
        }

        //Dynamic filter parameters
        private readonly RFDataParameterCollection _filterParameters;

		/// <summary>
		/// Stores the columns...
		/// </summary>
		private List<ColumnInfo> _columns;

        /// <summary>
        /// The field name comes from the FormattedAccountNumber member through a lambda and is used
        /// as the FormatFields key for the dash-stripping formatter.
        /// </summary>
        private readonly string _formattedAccountNumberField =
            ObjectDescriber.GetName((RFAccountFilterDataModel dm) => dm.FormattedAccountNumber);

        /// <summary>
        /// Search by account name setting
        /// </summary>
        private bool? _SearchAccountsByName;
		#endregion
		#region Overrides
        /// <summary>
        /// Format fields to remove "-" from search texts
        /// </summary>
        /// <returns></returns>
        protected override IDictionary<string, Func<string, string>> FormatFields()
        {
            // Copies the base formatters and adds one for the account number field. The collection
            // initializer calls Add, so a base entry with the same key would throw
            // ArgumentException. For example, the search text 1-1100 becomes 11100.
            return new Dictionary<string, Func<string, string>>(base.FormatFields())
            {
                {
                    this._formattedAccountNumberField, content => content.Replace("-", string.Empty)
                }
            };
        }

		/// <summary>
		/// Gets the columns.
		/// </summary>
		/// <value>The columns.</value>
		public override IEnumerable<ColumnInfo> Columns
		{
			// The column list is built on the first read and then cached. The search-by-name
			// preference is therefore fixed for this window from that point on.
			get
			{
				if (_columns == null)
				{
					_columns = new List<ColumnInfo>();
					//add columns for accounts, account name and account type
                    if (!this.SearchAccountsByName)
                    {
                        // The account number column is added only when not searching by name. This
                        // gives two columns in that mode and three otherwise.
                        this._columns.Add(new ColumnInfo()
                    {
                        HeaderText = "Account No.", DataProperty = "Identifier"
                    });
                    }

					// The name and type columns are always present, and they follow the number
					// column when it is shown.
					_columns.Add(new ColumnInfo()
					{
						HeaderText = "Account Name", DataProperty = "AccountName"
					});


					_columns.Add(new ColumnInfo()
					{
						HeaderText = "Account Type", DataProperty = "AccountTypeText"
					});

				}
				return _columns;
			}
		}

		/// <summary>
		/// Gets the Name of the entity.
		/// </summary>
		/// <value>The Name of the entity.</value>
		protected override string EntityName
		{
			get { return "Accounts"; }
		}

		/// <summary>
		/// Gets the type of the entity as defined in VALNEVIK.Huxley.API.Enums.SetType enum
		/// </summary>
		/// <value>The type of the entity.</value>
		protected override SetType? LookupEntityType
		{
			get
			{
				return SetType.Account;
			}
		}

		/// <summary>
		/// Calls the base reset first, then drops the cached account query so the next EntityList
		/// read fetches and filters the accounts again.
		/// </summary>
		protected override void ResetEntityList()
		{
			base.ResetEntityList();
			AccountsEntityList = null;
		}

        /// <summary>
        /// Overriden to provide filtered list
        /// </summary>
        protected IEnumerable<RFAccountFilterDataModel> AccountsEntityList { get; set; }

        /// <summary>
        /// Gets the list of Entities to display for Selection
        /// </summary>
        public override IEnumerable<RFAccountFilterDataModel> EntityList
        {
            // The filtered query is built once and cached in AccountsEntityList. The sort is
            // applied on every read, so each read returns a newly ordered sequence.
            get
            {
                if (this.AccountsEntityList == null)
                {
                    // Top-level header accounts are excluded in every case. The Where clauses are
                    // deferred, so all filters compose and run only when the result is enumerated.
                    this.AccountsEntityList =
                        this.GetAccountsFilterDataModels()
                            .Where(a => !a.IsTopLevelHeaderAccount);
                    // Each optional filter narrows the query built so far. Because all of them are
                    // plain Where conditions, their order does not change the result.
                    if (this._filterParameters != null)
                    {
                        // The type test guards the cast below, so a key that holds another type is
                        // skipped.
                        if (this._filterParameters.ContainsKey(ParamKeys.AccountTypeFilterIn)
                            && this._filterParameters[ParamKeys.AccountTypeFilterIn] is IEnumerable<SubAccountType>)
                        {
                            var filter =
                                this._filterParameters[ParamKeys.AccountTypeFilterIn]
                                    as IEnumerable<SubAccountType>;

                            // Keeps only accounts whose SubType appears in the filter. An empty
                            // filter list leaves no accounts.
                            this.AccountsEntityList = from a in this.AccountsEntityList
                                                      where filter.Contains(a.SubType)
                                                      select a;

                        }

                        if (this._filterParameters.ContainsKey(ParamKeys.ExcludeHeaderAccounts))
                        {
                            // Drops every header account, in addition to the top-level headers
                            // removed above.
                            this.AccountsEntityList = from a in this.AccountsEntityList
                                                      where !a.IsHeader
                                                      select a;
                        }

                        // Both the type test and the value are checked, so a missing key, a
                        // non-bool value or false all keep the current-year earnings account.
                        if (this._filterParameters.ContainsKey(ParamKeys.ExcludeCurrentYearEarningAccount)
                        && this._filterParameters[ParamKeys.ExcludeCurrentYearEarningAccount] is bool
                        && ((bool)this._filterParameters[ParamKeys.ExcludeCurrentYearEarningAccount]))
                        {
                            this.AccountsEntityList = this.AccountsEntityList.Where(a => !a.IsCurrentYearEarning);
                        }

                    }

                }

                // check for user's preferences to search
                if (this.SearchAccountsByName)
                {
                    // When searching by name, accounts are ordered by account type cast to int,
                    // then alphabetically by name within each type.
                    return
                        this.AccountsEntityList.OrderBy(a => (int)a.AccountType)
                            .ThenBy(a => a.AccountName);
                }

                // Otherwise accounts are ordered by Identifier alone.
                return this.AccountsEntityList.OrderBy(a => a.Identifier);
            }
        }

        /// <summary>
        /// Ids of the selected accounts, mapped to the Accounts filter field
        /// </summary>
        /// <value></value>
        [FieldMapper(MappingKeys.Accounts)]
        public override IEnumerable<int> SelectedValues
        {
            // Both accessors only delegate to the base. The override carries the FieldMapper
            // attribute that maps these ids to MappingKeys.Accounts.
            get
            {
                return base.SelectedValues;
            }
            set
            {
                base.SelectedValues = value;
            }
        }
        #endregion

        #region Search By Name
        /// <summary>
        /// The user preference is read once per window and cached in a nullable field. A preference
        /// changed later does not reach a window already in use.
        /// </summary>
        protected bool SearchAccountsByName
        {
            get
            {
                // HasValue distinguishes "not yet read" from a stored false, so a false preference
                // is not fetched again.
                if (!this._SearchAccountsByName.HasValue)
                {
                    this._SearchAccountsByName =
                        RFDataViewModelFactory.GetCurrentUserPreferences().SearchAccountsByName;
                }

                return this._SearchAccountsByName.Value;
            }
        }
        #endregion

        #region More overrdies
        #region Overrides for poor performance of the GetAccountFilterViewModels

        /// <summary>
        /// Times the account fetch between the logger's Start and Stop calls. The models are
        /// returned as they are, and EntityList filters them afterwards.
        /// </summary>
        protected IEnumerable<RFAccountFilterDataModel> GetAccountsFilterDataModels()
        {
            var logger = new ReportFilterPerformanceLogger(ReportFilterTypes.Account);
            logger.Start();
            var models = RFDataViewModelFactory.GetAccountFlterViewModels();
            logger.Stop();

            return models;
        }
        #endregion

        #region Mapping Keys

        /// <summary>
        /// Field Mapper for NavPropertyFilterQuery
        /// </summary>
        public enum MappingKeys
        {
            /// <summary>
            /// This is the only key, and it is used on SelectedValues.
            /// </summary>
            Accounts,
        }
        #endregion
        #endregion
	}		
	#endregion

    #endregion
}
