/*
 * Pre-filter view that shows an as-of date picker and lets derived filters append further labelled
 * controls beneath it in the main grid. The constructor reads the ASOFDATE report parameter,
 * falling back to the client's today, and loads it into the picker. GetReportParams writes the
 * picker's current date back under the same key and returns the view model's whole parameter
 * collection. In design mode the parameter lookup is skipped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Services.Presentation;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.Framework;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Interaction logic for AsOfSDatePreFilterBase.xaml
    /// </summary>
    public partial class AsOfSDatePreFilterBase : ReportPrimaryFiltersView, IReportPreFiltersView, IReportFilterViewLayoutDetails
    {
        /// <summary>
        /// Counts controls placed by AddControl and doubles as their grid row index, so the first
        /// added control lands in row 1.
        /// </summary>
        private int _addedControls;
        /// <summary>
        /// Holds only the date loaded at construction; AsOfDate reads the picker directly, so later
        /// changes by the user are not reflected here.
        /// </summary>
        private DateTime? _asOfDate;

        public int NumberFilterRows
        {
            get { return grdMain.RowDefinitions.Count; }
        }
        
        public AsOfSDatePreFilterBase() : this(null) { }

        public AsOfSDatePreFilterBase(IReportDataViewModel reportDataViewModel) : base(reportDataViewModel)
        {
            InitializeComponent();
            if (IsInDesignMode) return;
            var asOfDate = DataViewModel.GetReportParameter("ASOFDATE",
                                                                     DateUtility.TodayForClient.Invoke());
            
            InitialiseAsOfDate(asOfDate);
        }


        private void InitialiseAsOfDate(DateTime? asOfDate)
        {
            _asOfDate = asOfDate;
            // Loading with events suppressed keeps the initial value from firing the picker's
            // change handlers.
            dtpAsOfdate.ChangeDateWithEventSuppressed(_asOfDate);
        }

        public virtual RFDataParameterCollection GetReportParams()
        {
            DataViewModel.SetReportParameter("ASOFDATE", AsOfDate);
            return DataViewModel.DataParameters;
        }

        protected void AddControl(string label, UserControl control)
        {
            // A null control is ignored without consuming a row number.
            if (control == null)
                return;
            _addedControls++;
            // A row is added only when the grid has none at this index. For example, with two rows
            // defined in markup, the first call reuses row 1 and the second adds row 2.
            if (grdMain.RowDefinitions.Count <= _addedControls)
                grdMain.RowDefinitions.Add(new RowDefinition {Height = new GridLength(1, GridUnitType.Star)});
            // The label copies its alignment and margin from the as-of label so added rows line up
            // with it; names run Label1, Label2 and so on.
            var lblControl = new TextBlock {Text = label, VerticalAlignment = lblAsOf.VerticalAlignment, HorizontalAlignment = lblAsOf.HorizontalAlignment,
                Margin = lblAsOf.Margin, Name = "Label" + _addedControls.ToString() };                              
            lblControl.SetValue(Grid.RowProperty, _addedControls);
            grdMain.Children.Add(lblControl);
            control.HorizontalAlignment = HorizontalAlignment.Left;
            control.VerticalAlignment = VerticalAlignment.Center;
            control.SetValue(Grid.ColumnProperty, 1);
            control.SetValue(Grid.RowProperty, _addedControls);            
            // The control goes in column 1 of the same row and takes the date picker's margin,
            // matching the as-of row's layout.
            control.Margin = dtpAsOfdate.Margin;
            control.Name = "Control" + _addedControls.ToString();
            grdMain.Children.Add(control);
        }

        public bool HasError { get; protected set; }

        public void ShowErrorMessage()
        {
        }


        public DateTime? AsOfDate
        {
            get { return dtpAsOfdate.SelectedDate; }
        }

        #region overriden events

        public override bool ResetFilters()
        {
            return true;
        }

        #endregion
    }
}
