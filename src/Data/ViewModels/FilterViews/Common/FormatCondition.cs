using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Stores conditional Forat Information
    /// When provided with a Condition Data Proeprty its values and Setter Information it would set the property on 
    /// the rows where the property is satisfied 
    /// </summary>
    public class FormatCondition
    {
        /// <summary>
        /// Property Name in the Entity that is the condition consideration 
        /// </summary>
        public string ConditionDataProperty { get; set; }

        /// <summary>
        /// Internal property used, updated Data Field on the Entity so as to set the data binding correctly
        /// </summary>
        internal string ConditionDataPropertyWrapper
        {
            get
            {
                // Rows bind to SelectableEntityWrapper, so the property path needs the "Entity."
                // prefix; for example "IsInactive" becomes "Entity.IsInactive".
                return (!string.IsNullOrEmpty(ConditionDataProperty)) ? "Entity." + ConditionDataProperty : string.Empty;
            }
        }

        /// <summary>
        /// Is valid only if ConditionDataProperty, ConditionValue, SetterProperty and SetterValue are not null or empty
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Testing the wrapper also rejects a null or empty ConditionDataProperty, since
                // the wrapper is empty in that case.
                return !string.IsNullOrEmpty(ConditionDataPropertyWrapper)
                    && ConditionValue != null
                    && SetterProperty != null
                    && SetterValue != null;
            }
        }

        /// <summary>
        /// Condition value, against which Condition Data Proeprty is to be compared
        /// </summary>
        public object ConditionValue { get; set; }

        /// <summary>
        /// The DependecyProperty on the Row which is to be set
        /// </summary>
        public DependencyProperty SetterProperty { get; set; }

        /// <summary>
        /// Setter Value 
        /// </summary>
        public object SetterValue { get; set; }
    }
}
