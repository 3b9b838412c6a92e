/*
 * Code-behind for the account balances filter ribbon: it builds the XAML and passes the balances
 * data view model to the ReportPrimaryFiltersView base, which gets null when the view is created
 * without one.
 */
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    /// <summary>
    /// Interaction logic for MPowerAccountBalancesFilterRibbonView.xaml
    /// </summary>
    public partial class MPowerAccountBalancesFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Properties

        private MPowerAccountBalancesDataViewModel _mPowerAccountBalancesDataViewModel
        {
            get;
            set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the other constructor with null, so InitializeComponent runs exactly once
        /// whichever constructor is used.
        /// </summary>
        public MPowerAccountBalancesFilterRibbonView()
            : this(null)
        {
        }

        public MPowerAccountBalancesFilterRibbonView(MPowerAccountBalancesDataViewModel MPowerAccountBalancesDataViewModel)
            : base(MPowerAccountBalancesDataViewModel)
        {
            // Builds the XAML-declared controls after the base constructor has received the view
            // model.
            InitializeComponent();
        }

        #endregion
    }
}
