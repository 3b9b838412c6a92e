/*
 * Narrows the payroll category picker to categories whose CategoryId is 4, reusing the base class
 * for loading, columns and selection.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class PayrollEntitlementSelcetionWindow : PayrollCategorySelectionWindow
    {
        #region Constructors

        public PayrollEntitlementSelcetionWindow()
        {
        }

        public PayrollEntitlementSelcetionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }

        #endregion

        /// <summary>
        /// Not cached here: each read wraps the base list in a new Where filter.
        /// </summary>
        public override IEnumerable<RFPayrollCategoryLookupDataModel> EntityList => base.EntityList.Where(c => c.CategoryId == 4);


        protected override string EntityName => "Entitlements";
    }
}
