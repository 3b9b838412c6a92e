/*
 * Code-behind for the bank statements filter ribbon: both constructors end up in one path that
 * hands the statements data view model to ReportPrimaryFiltersView and then builds the XAML
 * controls.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    /// <summary>
    /// Interaction logic for MPowerBankStatementsFilterRibbonView.xaml
    /// </summary>
    public partial class MPowerBankStatementsFilterRibbonView : ReportPrimaryFiltersView
	{
        #region Properties

        private MPowerBankStatementsDataViewModel _mPowerBankStatementsDataViewModel
        {
            get;
            set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterless form, used when no view model is available; it chains with null instead of
        /// repeating the setup.
        /// </summary>
        public MPowerBankStatementsFilterRibbonView()
            : this(null)
        {
        }

        public MPowerBankStatementsFilterRibbonView(MPowerBankStatementsDataViewModel MPowerBankStatementsDataViewModel)
            : base(MPowerBankStatementsDataViewModel)
        {
            // Runs after the base constructor, so the controls are created only once the base has
            // taken the view model.
            InitializeComponent();
        }

        #endregion
    }
}
