/*
 * Supplies a payment-method picker over the factory's payment-method models, sorted by
 * Description. It shows an untitled DisplayPaymentMethod column beside a Payment Method column.
 * Rows and columns are each built on first read and cached in private fields. No ResetEntityList
 * override clears the row cache, so it persists for the instance. The title is the fixed text
 * Payment Methods, and chosen ids map to the PaymentMethods key.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class PaymentMethodSelectionWindow : BaseEntitySelectionWindow<RFPaymentMethodDataModel>
    {
        #region Fields
        private IEnumerable<RFPaymentMethodDataModel> _entityList;
        private List<ColumnInfo> _columns;
        #endregion

        #region Constructor
        public PaymentMethodSelectionWindow()
        {
        }

        public PaymentMethodSelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }
        #endregion

        #region Members
        public override IEnumerable<RFPaymentMethodDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
					var paymentMethods = RFDataViewModelFactory.GetPaymentMethodViewModels();
                    // The cached value is a deferred OrderBy over the factory result.
                    // GetPaymentMethodViewModels runs only while the cache is null, but each
                    // enumeration sorts by Description again.
                    _entityList = paymentMethods.OrderBy(t => t.Description);
                }
                return _entityList;
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                if (_columns == null)
                {
                    // The empty header leaves the first column untitled while it still binds
                    // DisplayPaymentMethod.
                    _columns = new List<ColumnInfo>
                    {
                        new ColumnInfo {HeaderText="",DataProperty="DisplayPaymentMethod"},
                        new ColumnInfo {HeaderText="Payment Method",DataProperty="Description"}
                    };
                }

                return _columns;
            }
        }

        protected override string EntityName => "Payment Methods";

        public enum MappingKeys
        {
            PaymentMethods
        }

        [FieldMapper(MappingKeys.PaymentMethods)]
        public override IEnumerable<int> SelectedValues {
            get { return base.SelectedValues; }
            set
            {
                base.SelectedValues = value;
            }
        }
        #endregion
    }
}
