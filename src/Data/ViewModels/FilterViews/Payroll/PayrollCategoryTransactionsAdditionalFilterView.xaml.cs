/*
 * Hosts extra filter fields for payroll category transactions: a memo or payee text box exposed
 * through a field-mapped property, and a session date control that may be left empty. Validation
 * accepts every view index.
 */
using System;
using System.Windows;
using System.Windows.Controls;


using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Core.Presentation.Helpers;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollCategoryTransactionsAdditionalFilterView.xaml
    /// </summary>
    public partial class PayrollCategoryTransactionsAdditionalFilterView : CustomControlHost
    {
        /// <summary>
        /// Key that FieldMapperAttribute uses to name the MemoPayee property.
        /// </summary>
        public enum MappingKeys
        {
            MemoPayee
        }

        public PayrollCategoryTransactionsAdditionalFilterView()
            : base()
        {
            InitializeComponent();
            // Lets the date field stay blank and still pass its validator.
            this.sessionDateControl.DateValidator.IsValidEmpty = true;
        }


        public override bool ValidateView(Int32 viewIndex)
        {
            return true;
        }

        [FieldMapperAttribute(MappingKeys.MemoPayee)]
        public string MemoPayee
        {
            // The text goes through DefaultWhenBlank with null given as the default value.
            get { return this.txtMemoPayee.Text.DefaultWhenBlank<string>(null); }
            set { this.txtMemoPayee.Text = value; }
        }
    }
}
