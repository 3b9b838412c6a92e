using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for EntitlementBalanceAdditionalFilterView.xaml
    /// </summary>
    public partial class EntitlementBalanceAdditionalFilterView : CustomControlHost
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntitlementBalanceAdditionalFilterView"/> class.
        /// </summary>
        public EntitlementBalanceAdditionalFilterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Validates the view.
        /// </summary>
        /// <param name="viewIndex">Index of the view.</param>
        /// <returns></returns>
        public override bool ValidateView(int viewIndex)
        {
            return true;
        }

        /// <summary>
        /// The order here differs from the employee activity view, with Identifiers at 0 and the
        /// custom lists at 1 to 3. Values under the same name do not line up between the two views.
        /// </summary>
        public enum MappingKeys
        {
            Identifiers = 0,
            CustomList1,
            CustomList2,
            CustomList3
        }
    }
}
