/*
 * Hosts the payroll employee activity extra filters: three custom-list combo boxes and a free-text
 * identifier box. CustomizableRoutine fills the combos through FilterViewHelper and hides the
 * identifier fields when the data view model is the unprocessed-timesheet one. The
 * FieldMapper-tagged properties expose each control's value under a MappingKeys entry, so filter
 * values can be read and written by key.
 */
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for for EmployeeActivityAdditionalFilterView.xaml
    /// </summary>
    public partial class EmployeeActivityAdditionalFilterView : CustomControlHost
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeeActivityAdditionalFilterView" /> class.
        /// </summary>
        public EmployeeActivityAdditionalFilterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Custom initialisation code goes in here.
        /// </summary>
        public override void CustomizableRoutine()
        {
            // Load the Custom Lists
            var filterViewHelper = new FilterViewHelper();

            // Each bind pairs a mapping key, cast to int (0, 1 and 2 here), with the label and
            // combo box it fills, so a key's enum value decides which combo gets which list.
            var ctlBinds = new[]
                               {
                                   new CustomListBind((int) MappingKeys.CustomList1, lblCustomList1, cmbCustom1),
                                   new CustomListBind((int) MappingKeys.CustomList2, lblCustomList2, cmbCustom2),
                                   new CustomListBind((int) MappingKeys.CustomList3, lblCustomList3, cmbCustom3)
                               };

            filterViewHelper.LoadCustomLists(ctlBinds, 4);

            // Just for time unprocessed, hidden the identifier
            txtLabelIdentifiers.Visibility = txtIdentifiers.Visibility =
                DataViewModel is ViewModels.Payroll.PayrollTimesheetUnprocessedDataViewModel
                    ? System.Windows.Visibility.Hidden
                    : System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Validates the view.
        /// </summary>
        /// <param name="viewIndex">Index of the view.</param>
        /// <returns></returns>
        public override bool ValidateView(int viewIndex)
        {
            // No checks are made, so every view index passes.
            return true;
        }

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
            // SelectedItem as string yields null when nothing is selected or the selected item is
            // not a string.
            get { return cmbCustom1.SelectedItem as string; }
            set { cmbCustom1.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2
        {
            get { return cmbCustom2.SelectedItem as string; }
            set { cmbCustom2.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3
        {
            get { return cmbCustom3.SelectedItem as string; }
            set { cmbCustom3.SelectedItem = value; }
        }

        [FieldMapper(MappingKeys.Identifier)]
        public string Identifier
        {
            // Empty and null text both read as null, so a blank box reads the same as an unset
            // one.
            get { return !string.IsNullOrEmpty(txtIdentifiers.Text) ? txtIdentifiers.Text : null; }
            set { txtIdentifiers.Text = value; }
        }

        /// <summary>
        /// These values are the keys used by FieldMapper; for the three custom lists they are also
        /// the ids passed to CustomListBind, and Identifier is 3.
        /// </summary>
        public enum MappingKeys
        {
            CustomList1 = 0,
            CustomList2,
            CustomList3,
            Identifier
        }
    }
}
