/*
 * Code-behind for the transaction enquiry filter ribbon; it gives the enquiry data view model to
 * the ReportPrimaryFiltersView base and then builds the XAML, with a parameterless constructor
 * that passes null.
 */
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    /// <summary>
    /// Interaction logic for MPowerTransactionEnquiryFilterRibbonView.xaml
    /// </summary>
    public partial class MPowerTransactionEnquiryFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Properties

        private MPowerTransactionEnquiryDataViewModel _mPowerTransactionEnquiryDataViewModel
        {
            get;
            set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Delegates to the typed constructor with null, keeping a single place where
        /// InitializeComponent is called.
        /// </summary>
        public MPowerTransactionEnquiryFilterRibbonView()
            : this(null)
        {
        }

        public MPowerTransactionEnquiryFilterRibbonView(MPowerTransactionEnquiryDataViewModel MPowerTransactionEnquiryDataViewModel)
			: base(MPowerTransactionEnquiryDataViewModel)
        {
            // Builds the controls declared in the XAML once the base class has taken the view
            // model.
            InitializeComponent();
        }

        #endregion
    }
}
