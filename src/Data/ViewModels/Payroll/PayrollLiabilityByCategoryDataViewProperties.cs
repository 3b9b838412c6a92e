/*
 * Defines the data view properties for the liability by category report, which hold the chosen
 * category type item. Also defines the two label and key pair classes used by the static choice
 * lists.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    [Serializable]
    public class PayrollLiabilityByCategoryDataViewProperties : ReportDataViewProperties<RFPayrollLiabilityByCategoryDataModel>
    {
        private CategoryTypeItem _payrollCategoryType;

        public CategoryTypeItem PayrollCategoryType
        {
            get 
            { 
                return _payrollCategoryType; 
            }

            set
            {
                // CategoryTypeItem does not overload equality, so this compares references.
                if (_payrollCategoryType != value)
                {
                    _payrollCategoryType = value;
                }
            }

        }
    }

    public class CategoryTypeItem
    {
        public VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType Key { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            // Returning the label means a control that displays the item by ToString shows text
            // such as Deductions.
            return Value;
        }
    }

    public class IsPaidStatusItem
    {
        public bool? Key { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
