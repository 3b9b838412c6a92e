/*
 * Builds the filter ribbon for the recurring transactions report. It has a transaction type combo
 * plus separate sale and purchase status combos, each status combo sitting in a panel that is
 * shown only while its type is picked. The combos are filled and preselected from the view model's
 * FilterPropertyProvider before their SelectionChanged handlers are attached, and after that each
 * pick is written back to that provider. Picking a new transaction type puts both status combos
 * back on their key 0 entry and switches which panel is visible. SelectedTxnType and
 * SelectedStatusType read the current choices directly from the combos.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Recurring
{
	public partial class RecurringTransactionsFilterRibbonView : ReportPrimaryFiltersView
	{
		/// <summary>
		/// Keys in TransactionTypeTextMap whose selection shows the sale or purchase status panel;
		/// SelectedStatusType and the selection handler compare against these.
		/// </summary>
		private const int SalesTransactionType = 5;
		private const int PurchasesTransactionType = 6;

		/// <summary>
		/// Key-to-label source for the transaction type combo; key 0 is the unfiltered entry that
		/// reset and HasFilters treat as the default.
		/// </summary>
		private static readonly Dictionary<int, string> TransactionTypeTextMap = new Dictionary<int, string>
		{
			{ 0, "All" },
			{ 1, "General Journal" },
			{ 2, "Transfer Money" },
			{ 3, "Cheques" },
			{ 4, "Deposits" },
			{ 5, "Sales" },
			{ 6, "Purchases" }
		};

		/// <summary>
		/// Passes a null view model, so the combos are filled and default to key 0 but no stored
		/// filter is restored.
		/// </summary>
		public RecurringTransactionsFilterRibbonView()
			: this(null)
		{ }

		public RecurringTransactionsFilterRibbonView(RecurringTransactionsDataViewModel recurringTransactionsDataViewModel)
			: base(recurringTransactionsDataViewModel)
		{
			InitializeComponent();

			// Both status panels start hidden; InitialiseFilterItems makes one visible only when
			// the restored transaction type is Sales or Purchases.
			pnlSales.Visibility = System.Windows.Visibility.Hidden;
			pnlPurchases.Visibility = System.Windows.Visibility.Hidden;

			InitialiseFilterItems();
		}

		public RecurringTransactionsDataViewModel DataViewModel
		{
			get { return base.DataViewModel as RecurringTransactionsDataViewModel; }
		}

		/// <summary>
		/// Key of the selected transaction type entry, or null when nothing is selected.
		/// </summary>
		public int? SelectedTxnType
		{
			get 
			{
				var transactionType = cmbTransactionType.GetSelectedItem<ReportFilterComboItem>();

				if (transactionType != null)
				{
					return transactionType.Key;
				}

				return null;
			}
		}

		/// <summary>
		/// Reads only the status combo that matches the current type, e.g. type 5 with the sale
		/// combo on key 3 (Invoices) gives 3, while type 1 gives null whatever the status combos
		/// hold.
		/// </summary>
		public int? SelectedStatusType
		{
			get 
			{
				if (SelectedTxnType == SalesTransactionType)
				{
					var status = cmbSaleStatusType.GetSelectedItem<ReportFilterComboItem>();
					if (status != null)
					{
						return  status.Key;
					}

					return null;
				}
				
				if (SelectedTxnType == PurchasesTransactionType)
				{
					var status = cmbPurchaseStatusType.GetSelectedItem<ReportFilterComboItem>();
					if (status != null)
					{
						return status.Key;
					}

					return null;
				}

				return null;
			}
		}

		private void InitialiseFilterItems()
		{
			foreach (var transactionItem in TransactionTypeTextMap)
			{
				// For the AcctSimple product the Purchases entry is left out, so its status panel
				// can never be shown; every other product gets all seven entries.
				if (RFDataViewModelFactory.ProductProfile.ProductCode != VALNEVIK.Huxley.API.Configuration.ProductCode.AcctSimple 
					|| transactionItem.Value != "Purchases")
				{
					cmbTransactionType.Items.Add(new ReportFilterComboItem { Key = transactionItem.Key, Value = transactionItem.Value }); 
				}
			}

			// Defaults to the All entry first, then overrides it with the stored type, which is
			// applied as a list position rather than looked up by key.
			cmbTransactionType.SelectedItem = cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0); 
			if (DataViewModel != null)
			{
				cmbTransactionType.SelectedIndex = DataViewModel.FilterPropertyProvider.SelectedTxnType;
			}
			// Subscribed only after the initial selection, so restoring the stored value does not
			// run the handler, which would reset the status combos and write back to the provider.
			cmbTransactionType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(cmbTransactionType_SelectionChanged);

			// Keys 0 to 3 map to the sale status labels, and key 0 is the all-sales default.
			for (int i = 0; i < 4; i++)
			{
				var itemName = string.Empty;
				switch (i)
				{
					case 0:
						itemName = "All Sales";
						break;
					case 1:
						itemName = "Quotes";
						break;
					case 2:
						itemName = "Orders";
						break;
					case 3:
						itemName = "Invoices";
						break;
				}

				cmbSaleStatusType.Items.Add(new ReportFilterComboItem { Key = i, Value = itemName });
			}

			cmbSaleStatusType.SelectedItem = cmbSaleStatusType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0);
			// The stored status is restored only into the combo that matches the stored type; the
			// other status combo stays on key 0.
			if (DataViewModel != null && DataViewModel.FilterPropertyProvider.SelectedTxnType == SalesTransactionType)
			{
				cmbSaleStatusType.SelectedIndex = DataViewModel.FilterPropertyProvider.SelectedStatusType;
				pnlSales.Visibility = System.Windows.Visibility.Visible;
			}
			cmbSaleStatusType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(cmbSaleStatusType_SelectionChanged);


			// Same layout for purchases: keys 0 to 3, with key 0 as the all-purchases default.
			for (int i = 0; i < 4; i++)
			{
				var itemName = string.Empty;
				switch (i)
				{
					case 0:
						itemName = "All Purchases";
						break;
					case 1:
						itemName = "Quotes";
						break;
					case 2:
						itemName = "Orders";
						break;
					case 3:
						itemName = "Bills";
						break;
				}

				cmbPurchaseStatusType.Items.Add(new ReportFilterComboItem { Key = i, Value = itemName });
			}

			cmbPurchaseStatusType.SelectedItem = cmbPurchaseStatusType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0);
			if (DataViewModel != null && DataViewModel.FilterPropertyProvider.SelectedTxnType == PurchasesTransactionType)
			{
				cmbPurchaseStatusType.SelectedIndex = DataViewModel.FilterPropertyProvider.SelectedStatusType;
				pnlPurchases.Visibility = System.Windows.Visibility.Visible;
			}
			cmbPurchaseStatusType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(cmbPurchaseStatusType_SelectionChanged);

		}

		/// <summary>
		/// Returns all three combos to key 0; when the type selection actually changes, its handler
		/// also hides both panels and stores type 0.
		/// </summary>
		public override void OnFiltersReset()
		{
			cmbTransactionType.SelectedItem = cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0);
			cmbSaleStatusType.SelectedItem = cmbSaleStatusType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0);
			cmbPurchaseStatusType.SelectedItem = cmbPurchaseStatusType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0);
		}

		/// <summary>
		/// True when any combo is off its first position, which holds the key 0 entry in each of
		/// the three.
		/// </summary>
		public override bool HasFilters
		{
			get { return cmbTransactionType.SelectedIndex != 0 || cmbSaleStatusType.SelectedIndex != 0 || cmbPurchaseStatusType.SelectedIndex != 0; }
		}

		/// <summary>
		/// Returns HasFilters and changes no selection.
		/// </summary>
		public override bool ResetFilters()
		{
			return HasFilters;
		}

		#region Event handlers

		private void cmbTransactionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only the first newly added item is used; an empty selection or one that is not a
			// ReportFilterComboItem leaves the panels and the provider untouched.
			if (e.AddedItems.Count == 0)
			{
				return;
			}

			var item = e.AddedItems[0] as ReportFilterComboItem;
			if (item == null)
			{
				return;
			}

			var selectedType = item.Key;

			//Reset both sale and purchase level combos on transaction type change to all 
			cmbSaleStatusType.SelectedItem = cmbSaleStatusType.GetItems<ReportFilterComboItem>().FirstOrDefault(it => it.Key == 0);
			this.cmbPurchaseStatusType.SelectedItem = this.cmbPurchaseStatusType.GetItems<ReportFilterComboItem>().FirstOrDefault(it => it.Key == 0);

			// At most one panel is visible, since the picked key can match at most one of the two
			// constants.
			this.pnlSales.Visibility = (selectedType == SalesTransactionType) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
			this.pnlPurchases.Visibility = selectedType == PurchasesTransactionType ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;

			// The panels still update without a view model; only the provider write is skipped.
			if (DataViewModel == null)
			{
				return;
			}
			DataViewModel.FilterPropertyProvider.SelectedTxnType = selectedType;
		}

		private void cmbSaleStatusType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count == 0)
			{
				return;
			}

			var item = e.AddedItems[0] as ReportFilterComboItem;
			if (item == null)
			{
				return;
			}

			// Sale and purchase status share the provider's single SelectedStatusType, so
			// whichever combo changed last sets it, and SelectedTxnType decides which one applies.
			DataViewModel.FilterPropertyProvider.SelectedStatusType = item.Key;
		}

		private void cmbPurchaseStatusType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count == 0)
			{
				return;
			}

			var item = e.AddedItems[0] as ReportFilterComboItem;
			if (item == null)
			{
				return;
			}

			DataViewModel.FilterPropertyProvider.SelectedStatusType = item.Key;
		}
	}
	#endregion
}
