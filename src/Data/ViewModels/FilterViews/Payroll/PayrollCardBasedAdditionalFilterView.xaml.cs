using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{    public partial class PayrollCardBasedAdditionalFilterView
    {
        #region Messages & Mapping Keys

        /// <summary>
        /// Keys tie each mapped property to its filter field; CustomList1 is 0 and the rest follow
        /// in order, so Identifiers is 3.
        /// </summary>
        public enum MappingKeys: int
        {
            CustomList1=0,
            CustomList2,
            CustomList3,
            Identifiers
        }
        
        #endregion

        #region LifeCycle

        public PayrollCardBasedAdditionalFilterView()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Implementation of the abstract contract member, which is the handler of the OnDataContextChanged event.
        /// This method will get called multiple time, therefore ensure that this method is not heavy method.
        /// </summary>
        public override void CustomizableRoutine()
        {
            //Bind the list properties with respective list titles as an array and pass this to the common method of its base
            //which build list holder collection view in the data context of respective list type list views.
            var helper = new FilterViewHelper();
            var bindLists = new[] {
                                    new CustomListBind((int)CustomListIndex.CustomList1, lblCustomList1, cmbCustom1),
                                    new CustomListBind((int)CustomListIndex.CustomList2, lblCustomList2, cmbCustom2),
                                    new CustomListBind((int)CustomListIndex.CustomList3, lblCustomList3, cmbCustom3)
                                  };

            // The 4 is passed to the helper unexplained; the three bound lists match the first
            // three mapping keys.
            helper.LoadCustomLists(bindLists, 4);
        }


        #region Mapped Properties

        /// <summary>
        /// Items are compared as strings; a non-string selection reads back as null.
        /// </summary>
        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1
        {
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

        [FieldMapper(MappingKeys.Identifiers)]
        public string Identifiers
        {
            // Empty text is reported as null so that a blank field maps to "no identifier filter".
            get
            {
               return (!string.IsNullOrEmpty(txtIdentifiers.Text))?txtIdentifiers.Text:null;
            }
            set
            {
                txtIdentifiers.Text = value;
            }
        }

        public bool ShowIdentifierField
        {
            get { return txtIdentifiers.Visibility == System.Windows.Visibility.Visible; }
            set
            {
                if (value)
                {
                    txtIdentifiers.Visibility = System.Windows.Visibility.Visible;
                    txtLabelIdentifiers.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // Hidden, not Collapsed, keeps the space reserved, so the layout does not
                    // shift when the field is toggled.
                    txtIdentifiers.Visibility = System.Windows.Visibility.Hidden;
                    txtLabelIdentifiers.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }
        #endregion


        public override bool ValidateView(int viewIndex)
        {
            //Reserved for later use
            return true;
        }
    }
}
