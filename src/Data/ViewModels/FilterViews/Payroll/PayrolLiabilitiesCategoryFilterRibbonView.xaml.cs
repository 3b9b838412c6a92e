/*
 * Populates a payroll category type combo and a paid status combo from static dictionaries on
 * PayrollLiabilityByCategoryDataViewModel, and binds a payroll category selector, writing each
 * choice into the model's FilterProperties. Choosing a category type also narrows the selector:
 * the selector is reset and given the list of category type numbers to offer, with Liability
 * widened to three types. The constructor restores saved filter values, and OnFiltersReset returns
 * both combos to their first item and clears the selector. Handlers check DataViewModel for null
 * because the selector events are subscribed even without a model.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Helpers;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    public partial class PayrolLiabilitiesCategoryFilterRibbonView : ReportPrimaryFiltersView
    {
        public PayrolLiabilitiesCategoryFilterRibbonView()
            : this(null)
        {
        }

        public PayrolLiabilitiesCategoryFilterRibbonView(PayrollLiabilityByCategoryDataViewModel dataDVM)
            : base(dataDVM)
        {
            this.InitializeComponent();

            // Both dictionaries are static, yet they are read only when a model exists, so a view
            // built without one shows empty combos.
            if (DataViewModel != null)
            {
                var typedict = PayrollLiabilityByCategoryDataViewModel.TypeDescriptionDictionary;
                var ispaiddict = PayrollLiabilityByCategoryDataViewModel.IsPaidDictionary;
                foreach (var item in typedict)
                {
                    this.cmbPayrollCategoryTypeControl.Items.Add(item);
                }

                // Because the handler is subscribed first, setting the saved type below runs it,
                // which resets the selector and sets its CategoryTypeList for that type.
                this.cmbPayrollCategoryTypeControl.SelectionChanged += this.cmbPayrollCategoryTypeControl_SelectionChanged;
                var savedTypeItem = (from r in this.cmbPayrollCategoryTypeControl.GetItems<CategoryTypeItem>()
                             where r.Key == DataViewModel.FilterProperties.PayrollCategoryType
                             select r).FirstOrDefault();
                if (savedTypeItem != null)
                {
                    this.cmbPayrollCategoryTypeControl.SelectedItem = savedTypeItem;
                }

                foreach (var item in ispaiddict)
                {
                    this.cmbIsPaidStatusControl.Items.Add(item);
                }

                this.cmbIsPaidStatusControl.SelectionChanged += this.cmbIsPaidStatusControl_SelectionChanged;
                var savedPaidStatusItem = (from r in this.cmbIsPaidStatusControl.GetItems<IsPaidStatusItem>()
                             where r.Key == DataViewModel.FilterProperties.IsPaidEntry
                             select r).FirstOrDefault();
                if (savedPaidStatusItem != null)
                {
                    this.cmbIsPaidStatusControl.SelectedItem = savedPaidStatusItem;
                }

                // This is assigned after the combos are restored because the type handler calls
                // ResetControl on this selector, so the preselection lands after that reset rather
                // than before it.
                this.selPayrollCategoryControl.PreSelectedIds = DataViewModel.FilterProperties.PayrollCategoryIds;
            }

            // These are attached whether or not a model exists, and each handler returns early
            // when DataViewModel is null.
            this.selPayrollCategoryControl.EntitySelectionChanged += this.selPayrollCategoryControl_EntitySelectionChanged;
            this.selPayrollCategoryControl.EntitySelectionBrowseButtonClicked += this.selPayrollCategoryControl_EntitySelectionBrowseButtonClicked;
            
        }

        public new PayrollLiabilityByCategoryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as PayrollLiabilityByCategoryDataViewModel; }
        }

        private void cmbIsPaidStatusControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(this.DataViewModel == null || e.AddedItems.Count == 0)
                return;

            var item = e.AddedItems[0] as IsPaidStatusItem;
            if (item == null)
                return;

            this.DataViewModel.FilterProperties.IsPaidEntry = item.Key;
        }


        private void cmbPayrollCategoryTypeControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.DataViewModel == null || e.AddedItems.Count == 0)
                return;

            var categoryTypeItem = e.AddedItems[0] as CategoryTypeItem;
            if (categoryTypeItem == null)
                return;

            // Choosing Liability yields PayrollTax, SuperannuationFund and Liability as ints,
            // while any other key yields a one-element list holding that key.
            List<int> newCategoryTypeList = new List<int>();

            switch (categoryTypeItem.Key)
            {
                case PayrollCategoryType.Liability:
                    newCategoryTypeList.Add((int)PayrollCategoryType.PayrollTax);
                    newCategoryTypeList.Add((int)PayrollCategoryType.SuperannuationFund);
                    newCategoryTypeList.Add((int)PayrollCategoryType.Liability);
                    break;
                default:
                    newCategoryTypeList.Add((int)categoryTypeItem.Key);
                    break;
            }
            // The selector is reset before its CategoryTypeList changes. FilterProperties keeps
            // the chosen key and DataViewProperties keeps the whole item for the same choice.
            this.selPayrollCategoryControl.ResetControl();
            this.DataViewModel.FilterProperties.PayrollCategoryType = categoryTypeItem.Key;
            this.DataViewModel.DataViewProperties.PayrollCategoryType = categoryTypeItem;
            this.selPayrollCategoryControl.CategoryTypeList = newCategoryTypeList;
        }

        private void selPayrollCategoryControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataViewModel == null)
                return;

            // Copies the stored ids into the selector when its browse button is clicked, so it
            // starts from the current filter.
            this.selPayrollCategoryControl.PreSelectedIds = this.DataViewModel.FilterProperties.PayrollCategoryIds;
        }

        private void selPayrollCategoryControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (this.DataViewModel == null)
                return;

            // A null or empty selection is stored as null rather than as an empty sequence, and
            // the selector is reset.
            var selection = args.EntitySelection.SelectedEntityIds;
            if (selection != null && selection.Count() > 0)
            {
                this.DataViewModel.FilterProperties.PayrollCategoryIds = selection;
            }
            else
            {
                this.DataViewModel.FilterProperties.PayrollCategoryIds = null;
                this.selPayrollCategoryControl.ResetControl();
            }
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            // First needs at least one item in each combo, and only the constructor fills them,
            // when a model is present.
            cmbPayrollCategoryTypeControl.SelectedItem = cmbPayrollCategoryTypeControl.GetItems<CategoryTypeItem>().First();
            cmbIsPaidStatusControl.SelectedItem = cmbIsPaidStatusControl.GetItems<IsPaidStatusItem>().First();
            this.selPayrollCategoryControl.ResetControl();
        }
    }
}
