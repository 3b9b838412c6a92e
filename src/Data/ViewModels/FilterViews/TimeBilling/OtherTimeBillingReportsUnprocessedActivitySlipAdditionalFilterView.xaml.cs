/*
 * Hosts three custom-list combo boxes for the additional filters of the unprocessed activity slip
 * report. CustomizableRoutine fills them through FilterViewHelper.LoadCustomLists. ValidateView
 * clears any typed text that matches no list item. The three string properties expose each box's
 * selected item under a FieldMapperAttribute key from MappingKeys. The list indices given to
 * CustomListBind equal the MappingKeys values, so box 1 pairs with index and key 0, box 2 with 1,
 * and box 3 with 2.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
    public partial class OtherTimeBillingReportsUnprocessedActivitySlipAdditionalFilterView : CustomControlHost
    {
        #region Constructor(s)

        public OtherTimeBillingReportsUnprocessedActivitySlipAdditionalFilterView()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides

        public override void CustomizableRoutine()
        {
            FilterViewHelper filterViewHelper = new FilterViewHelper();
            // Each binding pairs a list index with one combo box, and the helper then loads all
            // three in one call.
            var customComboBoxes = new List<CustomListBind>()
            {
                new CustomListBind(0, null, cmbCustom1),
                new CustomListBind(1, null, cmbCustom2),
                new CustomListBind(2, null, cmbCustom3),
            };

            filterViewHelper.LoadCustomLists(customComboBoxes.ToArray(), 4);
        }


        public override bool ValidateView(int viewIndex)
        {
            // RF.NET does not clear the text if the value is not in the list, so we need to do it here
            if (!string.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedIndex < 0)
                cmbCustom1.Text = string.Empty;
            if (!string.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedIndex < 0)
                cmbCustom2.Text = string.Empty;
            if (!string.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedIndex < 0)
                cmbCustom3.Text = string.Empty;

            // Validation never fails here because the method only tidies the boxes, so the view is
            // always accepted.
            return true;
        }

        #endregion

	   #region Parameters

 		[FieldMapperAttribute(MappingKeys.CustomList1)] 
 		public string CustomList1
 		{ 
 			// Yields null when nothing is selected or when the selected item is not a string.
 			get { return this.cmbCustom1.SelectedItem as string; }
 			set { this.cmbCustom1.SelectedItem = value; }
 		}

 		[FieldMapperAttribute(MappingKeys.CustomList2)] 
 		public string CustomList2
 		{ 
 			get { return this.cmbCustom2.SelectedItem as string; }
 			set { this.cmbCustom2.SelectedItem = value; }
 		}

 		[FieldMapperAttribute(MappingKeys.CustomList3)] 
 		public string CustomList3
 		{ 
 			get { return this.cmbCustom3.SelectedItem as string; }
 			set { this.cmbCustom3.SelectedItem = value; }
 		}

	   #endregion

        #region Mapping keys

        public enum MappingKeys
        {
            CustomList1 = 0,
            CustomList2 = 1,
            CustomList3 = 2,
        }

        #endregion
    }
}
