/*
 * Ribbon panel for the state payroll tax report, holding three amount boxes: fringe benefits,
 * contractor payments and other fees. The constructor that takes a view model seeds the boxes from
 * the view model's data models, limits each box to ±999999.99 and subscribes change and lost-focus
 * handlers. Those handlers copy each box's amount into its property, and the property setter
 * writes both the control and the backing field. The panel reports no filters, is always valid and
 * ignores reset requests, so it only collects amounts.
 */
using System.ComponentModel;
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for StatePayrollTaxFilterRibbonView.xaml
    /// </summary>
    public partial class StatePayrollTaxFilterRibbonView : ReportPrimaryFiltersView
    {
        private readonly StatePayrollTaxDataViewModel _dataViewModel;

        /// <summary>
        /// Holds the last data model cast in the seeding loop.
        /// </summary>
        private readonly RFStatePayrollTaxDataModel _rfDataModel;

        /// <summary>
        /// Backing fields stay 0 until seeded or changed, and a cleared box is stored as 0 rather
        /// than null.
        /// </summary>
        private decimal _fringeBenefits = 0;

        private decimal _contractorPayments = 0;

        private decimal _otherFees = 0;

        /// <summary>
        /// Both limits are set on all three boxes in the view-model constructor.
        /// </summary>
        private const decimal MAX_AMOUNT_LIMIT = 999999.99m;
        private const decimal MIN_AMOUNT_LIMIT = -999999.99m;

        /// <summary>
        /// Gets or sets the fringe benefits.
        /// </summary>
        /// <value>
        /// The fringe benefits.
        /// </value>
        public decimal FringeBenefits
        {
            get
            {
                return _fringeBenefits;
            }
            set
            {
                // The control is written before the field, so setting the property from code also
                // updates what the box shows.
                amtFringeBenefits.Amount = value;
                _fringeBenefits = value;
            }
        }

        /// <summary>
        /// Gets or sets the contractor payments.
        /// </summary>
        /// <value>
        /// The contractor payments.
        /// </value>
        public decimal ContractorPayments
        {
            get
            {
                return _contractorPayments;
            }
            set
            {
                amtContractorsPayments.Amount = value;
                _contractorPayments = value;
            }
        }

        /// <summary>
        /// Gets or sets the other fees.
        /// </summary>
        /// <value>
        /// The other fees.
        /// </value>
        public decimal OtherFees
        {
            get
            {
                return _otherFees;
            }
            set
            {
                amtOtherFees.Amount = value;
                _otherFees = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatePayrollTaxFilterRibbonView"/> class.
        /// </summary>
        public StatePayrollTaxFilterRibbonView()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatePayrollTaxFilterRibbonView"/> class.
        /// </summary>
        /// <param name="statePayrollTaxDataViewModel">The state payroll tax data view model.</param>
        public StatePayrollTaxFilterRibbonView(StatePayrollTaxDataViewModel statePayrollTaxDataViewModel)
        {
            // Leaving before InitializeComponent keeps the designer from loading data models or
            // subscribing handlers.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            InitializeComponent();

            _dataViewModel = statePayrollTaxDataViewModel;

            if (_dataViewModel != null)
            {
                // Every entry is cast and checked in turn, so when several carry state payroll tax
                // data, the last one decides the seeded amounts.
                foreach (IRFDataModel dataModel in _dataViewModel.DataModels)
                {
                    _rfDataModel = (RFStatePayrollTaxDataModel)dataModel;
                    if (_rfDataModel != null && _rfDataModel.StatePayrollTaxIntDataModel != null)
                    {
                        // The controls are seeded here and the backing fields are copied from
                        // them, so the properties report the saved amounts straight away.
                        amtFringeBenefits.Amount = _rfDataModel.StatePayrollTaxIntDataModel.FringeBenefits;
                        amtContractorsPayments.Amount = _rfDataModel.StatePayrollTaxIntDataModel.ContractorPayments;
                        amtOtherFees.Amount = _rfDataModel.StatePayrollTaxIntDataModel.OtherFees;
                        // Reading back from the controls keeps each field matching its box, with
                        // an empty box read as 0m.
                        _fringeBenefits = amtFringeBenefits.Amount ?? 0m;
                        _contractorPayments = amtContractorsPayments.Amount ?? 0m;
                        _otherFees = amtOtherFees.Amount ?? 0m;
                    }
                }
            }

            // Limits are applied after the seeded values, to all three boxes: from -999999.99 to
            // 999999.99.
            amtFringeBenefits.MaxAmount = amtContractorsPayments.MaxAmount = amtOtherFees.MaxAmount = MAX_AMOUNT_LIMIT;
            amtFringeBenefits.MinAmount = amtContractorsPayments.MinAmount = amtOtherFees.MinAmount = MIN_AMOUNT_LIMIT;

            // Lost focus and the inner text box's AmountChanged both sync the properties, so a
            // value is captured on each amount change and again when the box loses focus.
            amtFringeBenefits.LostFocus += AmtFringeBenefitsLostFocus;
            amtContractorsPayments.LostFocus += AmtContractorsPaymentsLostFocus;
            amtOtherFees.LostFocus += AmtOtherFeesLostFocus;

            amtFringeBenefits.txtAmount.AmountChanged += OnFringeBenefitsAmountChanged;
            amtContractorsPayments.txtAmount.AmountChanged += OnContractorsPaymentsAmountChanged;
            amtOtherFees.txtAmount.AmountChanged += OnOtherFeesAmountChanged;
        }

        private void OnFringeBenefitsAmountChanged(object sender, AmountChangedEventArgs e)
        {
            // An empty box becomes 0m, which the setter then writes back into the control.
            FringeBenefits = amtFringeBenefits.Amount ?? 0m;
        }

        private void OnContractorsPaymentsAmountChanged(object sender, AmountChangedEventArgs e)
        {
            ContractorPayments = amtContractorsPayments.Amount ?? 0m;
        }

        private void OnOtherFeesAmountChanged(object sender, AmountChangedEventArgs e)
        {
            OtherFees = amtOtherFees.Amount ?? 0m;
        }

        private void AmtOtherFeesLostFocus(object sender, RoutedEventArgs e)
        {
            OtherFees = amtOtherFees.Amount ?? 0m;
        }

        private void AmtContractorsPaymentsLostFocus(object sender, RoutedEventArgs e)
        {
            ContractorPayments = amtContractorsPayments.Amount ?? 0m;
        }

        private void AmtFringeBenefitsLostFocus(object sender, RoutedEventArgs e)
        {
            FringeBenefits = amtFringeBenefits.Amount ?? 0m;
        }

        #region Overrides

        /// <summary>
        /// Always false: the three amounts are not treated as filters.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return false;
            }
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reset does nothing, so entered amounts survive a filter reset, and ResetFilters returns
        /// false.
        /// </summary>
        public override void OnFiltersReset()
        {
        }

        public override bool ResetFilters()
        {
            return false;
        }

        #endregion
    }
}
