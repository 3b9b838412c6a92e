/*
 * Connects the account selector on a bank-register report's primary filter ribbon to the account
 * filter held by its data view model. The selector is limited to bank-account and credit-card
 * sub-account types through its filter parameters, even when no view model is given. Stored IDs
 * and the show-inactive setting are applied only when the view model is a
 * BankRegisterDataViewModel. Changes are written back to the view model, browse clicks load the
 * stored IDs into the selector again, and reset calls ResetControl.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    public partial class BankRegisterFilterRibbonView : ReportPrimaryFiltersView
    {
        public BankRegisterFilterRibbonView()
            : this(null)
        {
        }

        public BankRegisterFilterRibbonView(BankRegisterDataViewModel dvm)
            : base(dvm)
        {
            InitializeComponent();

            var accountTypes = new List<SubAccountType>() { SubAccountType.BankAccount, SubAccountType.CreditCard };
            // The AccountTypeFilterIn entry carries the list of allowed sub-account types to the
            // selector.
            RFDataParameterCollection parameters = new RFDataParameterCollection{ { "AccountTypeFilterIn", accountTypes } };
            sflAccts.FilterParameters = parameters;
            if (BankRegisterDataViewModel != null)
            {
                sflAccts.PreSelectedIds = BankRegisterDataViewModel.FilterProperties.AccountFilters;
                sflAccts.SetIsShowInactiveItems(DataViewModel.GetReportParameter<bool>("SHOWINACTIVEACCOUNTS", true));
            }
            sflAccts.EntitySelectionBrowseButtonClicked += SflAcctsEntitySelectionBrowseButtonClicked;
            sflAccts.EntitySelectionChanged += SflAcctsEntitySelectionChanged;
        }
                
        private BankRegisterDataViewModel BankRegisterDataViewModel
        {
            // The as-cast gives null instead of throwing for another view model type, and the
            // constructor's null check depends on that.
            get { return DataViewModel as BankRegisterDataViewModel; }
        }

        public override void OnFiltersReset()
        {
            sflAccts.ResetControl();
        }

        private void SflAcctsEntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            sflAccts.PreSelectedIds = BankRegisterDataViewModel.FilterProperties.AccountFilters;
        }

        private void SflAcctsEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            BankRegisterDataViewModel.FilterProperties.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }
    }
}
