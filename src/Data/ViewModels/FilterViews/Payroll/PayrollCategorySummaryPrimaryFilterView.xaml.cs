/*
 * Fills the payroll category-type combo box for the category summary report and keeps the model's
 * CategoryType filter in step with it. InitializeControls adds an "All" entry first, then one
 * PayrollCategoryTypeInfo for each category type the model supplies, except WagesGroup and
 * HourlyInformation, sorted by DisplayIndex. It then selects the entry matching the stored filter,
 * or All when there is none, and only after that subscribes to SelectionChanged. Choosing All
 * stores null, meaning no category filter, and any other entry stores its type. Items are matched
 * by CategoryType through PayrollCategoryTypeInfo.Equals.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollCategorySummaryPrimaryFilterView.xaml
    /// </summary>
    public partial class PayrollCategorySummaryPrimaryFilterView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// This constructor does not call InitializeControls, so the combo box stays empty and
        /// unsubscribed.
        /// </summary>
        public PayrollCategorySummaryPrimaryFilterView()
        {
            InitializeComponent();
        }
        
        public PayrollCategorySummaryPrimaryFilterView(PayrollCategorySummaryDataViewModel dataViewModel)
            : base(dataViewModel)
        {
            InitializeComponent();
            InitializeControls();
        }

        private void InitializeControls()
        {
            cmbPayrollCategoryType.IsEditable = true;
            
            cmbPayrollCategoryType.Items.Add(PayrollCategoryTypeInfo.All);

            //Get the Enum values excluding "WagesGroup" and "HourlyInformation".
            List<PayrollCategoryTypeInfo> payrollCategoryTypeInfos = new List<PayrollCategoryTypeInfo>();
            // Remove drops the first match only. Types without a case in
            // GetPayrollCategoryTypeDisplayName produce null entries, which are filtered out
            // below.
            List<PayrollCategoryType> catTypes = PayrollCategorySummaryDataViewModel.GetPayrollCategoryTypes().ToList();
            catTypes.Remove(PayrollCategoryType.WagesGroup);
            catTypes.Remove(PayrollCategoryType.HourlyInformation);
            catTypes.ForEach(x => payrollCategoryTypeInfos.Add(GetPayrollCategoryTypeDisplayName(x)));

            // Gives the order Wages 1, Deductions 2, After Tax 3, Before Tax 4, Taxes 5, Employer
            // Expenses 6, Superannuation Expenses 7, Entitlements 8. All was added earlier, so it
            // stays first.
            var orderedPayrollCategoryInfos = payrollCategoryTypeInfos.Where(x => x != null).OrderBy(x => x.DisplayIndex);
            foreach (var catInfo in orderedPayrollCategoryInfos)
            {
                cmbPayrollCategoryType.Items.Add(catInfo);
            }

            // PayrollCategoryType.PayrollCategoryType is the value the All entry carries, so it is
            // the fallback when the filter is null.
            PayrollCategoryType catToSelect = PayrollCategoryType.PayrollCategoryType;
            PayrollCategoryType? selected = DataViewModel.FilterProperties.CategoryType;
            if (selected != null)
            {
                catToSelect = selected.Value;
            }

            // FirstOrDefault yields null if the stored type has no entry (for example WagesGroup),
            // which leaves nothing selected. The handler is attached afterwards, so this initial
            // selection does not write back.
            cmbPayrollCategoryType.SelectedItem = cmbPayrollCategoryType.GetItems<PayrollCategoryTypeInfo>().FirstOrDefault(r => r.CategoryType == catToSelect);
            cmbPayrollCategoryType.SelectionChanged += cmbPayrollCategoryType_SelectionChanged;
        }

        /// <summary>
        /// Hides the base property with a typed view. It returns null when the base model is a
        /// different type.
        /// </summary>
        public new PayrollCategorySummaryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as PayrollCategorySummaryDataViewModel; }
        }

        void cmbPayrollCategoryType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Ignores changes when there is no model and events that only remove a selection.
            if (DataViewModel == null || e.AddedItems.Count == 0)
                return;

            PayrollCategoryTypeInfo catTypeInfo  = e.AddedItems[0] as PayrollCategoryTypeInfo;

            if (catTypeInfo == null)
                return;

            // Example: picking "Taxes" stores Tax, while picking "All" falls to the else branch
            // and clears the filter to null.
            if (catTypeInfo.CategoryType != PayrollCategoryType.PayrollCategoryType)
            {
                DataViewModel.FilterProperties.CategoryType = catTypeInfo.CategoryType;
            }
            else
            {
                DataViewModel.FilterProperties.CategoryType = null;
            }
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            // Selecting All raises SelectionChanged through the handler, which sets CategoryType
            // to null. This works only if InitializeControls has run.
            cmbPayrollCategoryType.SelectedItem = cmbPayrollCategoryType.GetItems<PayrollCategoryTypeInfo>().FirstOrDefault(r => r.CategoryType == PayrollCategoryType.PayrollCategoryType);
        }

        /// <summary>
        /// Maps a category type to its label and sort position, and returns null for any type
        /// without a case. WagesGroup and HourlyInformation keep the default DisplayIndex of 0, but
        /// the caller removes them anyway.
        /// </summary>
        private PayrollCategoryTypeInfo GetPayrollCategoryTypeDisplayName(PayrollCategoryType catType)
        {
            switch(catType)
            {

                case PayrollCategoryType.Deduction:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.Deduction, DisplayName = "Deductions", DisplayIndex = 2 };
                case PayrollCategoryType.Entitlement:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.Entitlement, DisplayName = "Entitlements", DisplayIndex = 8 };
                case PayrollCategoryType.EmployerExpense:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.EmployerExpense, DisplayName = "Employer Expenses", DisplayIndex = 6 };
                case PayrollCategoryType.HourlyInformation:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.HourlyInformation, DisplayName = "Hourly Group" };
                case PayrollCategoryType.SuperTaxAfter:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.SuperTaxAfter, DisplayName = "Superannuation Deductions After Tax", DisplayIndex = 3 };
                case PayrollCategoryType.SuperTaxBefore:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.SuperTaxBefore, DisplayName = "Superannuation Deductions Before Tax", DisplayIndex = 4 };
                case PayrollCategoryType.SuperWage:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.SuperWage, DisplayName = "Superannuation Expenses", DisplayIndex = 7 };
                case PayrollCategoryType.Tax:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.Tax, DisplayName = "Taxes", DisplayIndex = 5};
                case PayrollCategoryType.WagesGroup:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.WagesGroup, DisplayName = "Wages Group" };
                case PayrollCategoryType.Wage:
                    return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.Wage, DisplayName = "Wages", DisplayIndex = 1 };
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// A combo box entry that pairs a category type with the text shown for it. Two entries count
    /// as equal when their CategoryType matches.
    /// </summary>
    public class PayrollCategoryTypeInfo
    {
		public PayrollCategoryType CategoryType;
        public string DisplayName;

        //Control the index so that the comboBox Items can be displayed in a desired order.
        public int DisplayIndex;

		 /// <summary>
		 /// Builds a new instance on each get. Because Equals compares only CategoryType, separate
		 /// All instances still compare equal.
		 /// </summary>
		 public static PayrollCategoryTypeInfo All
		 {
             get { return new PayrollCategoryTypeInfo { CategoryType = PayrollCategoryType.PayrollCategoryType, DisplayName = "All" }; }
		 }

         public override string ToString()
         {
             // Falls back to an empty label when DisplayName is null.
             return DisplayName ?? string.Empty;
         }

         public override bool Equals(object other)
         {
             PayrollCategoryTypeInfo otherObj = other as PayrollCategoryTypeInfo;
             // Equality ignores DisplayName and DisplayIndex.
             return (otherObj != null) && (otherObj.CategoryType == this.CategoryType);
         }

         public override int GetHashCode()
         {
             return base.GetHashCode();
         }
    }
}
