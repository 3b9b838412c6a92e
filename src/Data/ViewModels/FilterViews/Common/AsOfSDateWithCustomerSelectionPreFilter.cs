/*
 * Adds a customer picker to the as-of date pre-filter and turns the picked customers into report
 * parameters. The selection control raises events that keep SelectedCustomers and
 * ShowInactiveCustomers current. Opening its browse dialog pushes SelectedCustomers back in as the
 * pre-selection. GetReportParams hands both values to the data view model after the base
 * parameters are built, and ResetFilters restores the defaults the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class AsOfSDateWithCustomerSelectionPreFilter : AsOfSDatePreFilterBase
    {
        private readonly ISelectionControl _customersSelectionControl;
        private const string CustomerSelectionLabel = "Customers:";

        public AsOfSDateWithCustomerSelectionPreFilter()
        {
        }

        /// <summary>
        /// Supplies a default picker 200 wide whose selected value cannot be null, then defers to
        /// the two-argument constructor.
        /// </summary>
        public AsOfSDateWithCustomerSelectionPreFilter(IReportDataViewModel reportDataViewModel)
            : this(reportDataViewModel, new SaleCustomersSelectionControl()
            {
                Width = 200,
                IsSelectedValueNullable = false
            })
        { }

        public AsOfSDateWithCustomerSelectionPreFilter(IReportDataViewModel reportDataViewModel, ISelectionControl cardSelectionControl)
            : base(reportDataViewModel)
        {
            _customersSelectionControl = cardSelectionControl;
            AddControl(CustomerSelectionLabel, _customersSelectionControl as UserControl);
            _customersSelectionControl.EntitySelectionBrowseButtonClicked += OnCustomerSelectionBrowseButtonClicked;
            _customersSelectionControl.EntitySelectionChanged += OnCustomerSelectionEntitySelectionChanged;
            IntialiseFilters();
        }

        /// <summary>
        /// Sets the defaults used by both construction and reset: inactive customers are shown and
        /// no customers are picked, which GetReportParams then sends as a null selection.
        /// </summary>
        protected void IntialiseFilters()
        {
            ShowInactiveCustomers = true;
            SelectedCustomers = Enumerable.Empty<int>();
        }

        public RFDataParameterCollection CustomerFilterParameters
        {
            get => _customersSelectionControl.FilterParameters;
            set => _customersSelectionControl.FilterParameters = value;
        }

        public IEnumerable<int> SelectedCustomers { get; set; }
        public bool ShowInactiveCustomers { get; set; }

        /// <summary>
        /// Starts from the control's current filter collection, or a new one when it has none. It
        /// sets the key, then assigns the collection back through the control's setter.
        /// </summary>
        public void AddCustomerFilter(string key, object value)
        {
            var filters = _customersSelectionControl.FilterParameters ?? new RFDataParameterCollection();
            filters[key] = value;

            _customersSelectionControl.FilterParameters = filters;
        }

        public override bool ResetFilters()
        {
            base.ResetFilters();
            IntialiseFilters();
            return true;
        }

        public override RFDataParameterCollection GetReportParams()
        {
            var @params = base.GetReportParams();
            // Both parameters are skipped while HasError is set, and a selection change clears it.
            if (!HasError)
            {
                // A null or empty selection is sent as null rather than as an empty list. For
                // example, a selection of type None gives an empty list, which is sent as null.
                DataViewModel.SetReportParameter("SELECTEDCARDS",
                    SelectedCustomers == null || !SelectedCustomers.Any() ? null : SelectedCustomers);

                DataViewModel.SetReportParameter("SHOWINACTIVECARDS",
                    ShowInactiveCustomers);
            }
            return @params;
        }

        private void OnCustomerSelectionEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            HasError = false;
            // A selection of type None maps to an empty list whatever ids the event carries. An
            // unset inactive flag falls back to true, matching the default.
            SelectedCustomers = args.EntitySelection.SelectionType == EntitySelectionType.None
                ? Enumerable.Empty<int>()
                : args.EntitySelection.SelectedEntityIds;
            ShowInactiveCustomers = args.EntitySelection.IsShowInactiveItems ?? true;
        }

        private void OnCustomerSelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Reopening the browse dialog starts from the current selection.
            _customersSelectionControl.PreSelectedIds = SelectedCustomers;
        }
    }
}
