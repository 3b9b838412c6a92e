/*
 * Abstract WPF user control base that adds no behaviour of its own and only declares three string
 * prefixes used to build data-parameter keys.
 */
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public abstract class BaseEntitySelectionControl : UserControl
    {
        public const string DataParamKey_SFL_IsShowInactiveItems_Prefix = "IsShowInactiveItems_";
        public const string DataParamKey_SFL_IsShowInactiveItemsDefaultChecked_Prefix = "IsShowInactiveItemsDefaultChecked_";
        public const string DataParamKey_SFL_SortingColumnInfo_Prefix = "SortingColumnInfo_";

        protected BaseEntitySelectionControl()
		{
			
		}
    }
}
