/*
 * Supplies employee pickers built on card summaries. PayrollEmployeeSelectionWindow loads
 * employees once. On each EntityList read it sorts them by CardID or CardName, following the
 * current user's SearchCustomersById preference, and sets the single-result column to CardID when
 * sorting by id. PayrollEmployeeSelectionWindowEx narrows that list to the ids in RecordsToDisplay
 * when they are set. EmployeeSelectionWindow changes only the entity name shown. All three share
 * the Employees mapping key and the three grid columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class PayrollEmployeeSelectionWindow : BaseEntitySelectionWindow<RFCardDataModel>
    {
        public enum MappingKeys { Employees }

        private IEnumerable<RFCardDataModel> _entityList;
        private List<ColumnInfo> _columns;

        public PayrollEmployeeSelectionWindow()
        {
        }

        public PayrollEmployeeSelectionWindow(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        public override IEnumerable<RFCardDataModel> EntityList
        {
            get
            {
                // The preference is read on every access, so a changed setting changes the sort
                // order on the next read even though the loaded list is kept. The flag reaches the
                // loader only on the first read.
                var searchById = RFDataViewModelFactory.GetCurrentUserPreferences().SearchCustomersById;
                if (null == this._entityList)
                {
                    var employees = RFDataViewModelFactory.GetEmployeesSummaryViewModels(searchById);

                    // This caches the loaded query. The ordering applied at return below decides
                    // what the grid actually shows.
                    this._entityList = from t in employees orderby t.CardName select t;
                }

                if (searchById)
                {
                    // The property is set only in this branch. When sorting by name, it keeps
                    // whatever value it already held.
                    this.SingleSelectedResultColumnName = "CardID";
                    return from t in this._entityList orderby t.CardID select t;
                }
                
                return from t in this._entityList orderby t.CardName select t;
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                return _columns ?? (this._columns = new List<ColumnInfo>
                {
                    new ColumnInfo { HeaderText = "Name", DataProperty = "CardName" },
                    new ColumnInfo { HeaderText = "Card ID", DataProperty = "CardID" },
                    new ColumnInfo { HeaderText = "Phone Number", DataProperty = "Phone" }
                });
            }
        }

        /// <summary>
        /// The override only tags the Employees mapping key; the subclasses below inherit it
        /// unchanged.
        /// </summary>
        [FieldMapper(MappingKeys.Employees)]
        public override IEnumerable<Int32> SelectedValues
        {
            get
            {
                return base.SelectedValues;
            }

            set
            {
                base.SelectedValues = value;
            }
        }

        protected override String EntityName => "Payroll Employees";
    }

    /// <summary>
    /// Filters the base picker's list by id without changing its loading, sorting or columns.
    /// </summary>
    public class PayrollEmployeeSelectionWindowEx : PayrollEmployeeSelectionWindow
    {
        public PayrollEmployeeSelectionWindowEx()
        {
        }

        public PayrollEmployeeSelectionWindowEx(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        /// <summary>
        /// Holds the ids to keep. Null means no narrowing, while an empty collection leaves the
        /// list empty.
        /// </summary>
        public IEnumerable<Int32> RecordsToDisplay { get; set; }

        public override IEnumerable<RFCardDataModel> EntityList
        {
            get
            {
                var records = base.EntityList;
                if (this.RecordsToDisplay == null)
                {
                    return records;
                }
                else
                {
                    // Contains is checked against RecordsToDisplay for each record, matching on
                    // Id, and the base order is preserved. For example, RecordsToDisplay {3, 7}
                    // with base records of Id 7, 5, 3 gives 7, 3.
                    return from c in records where this.RecordsToDisplay.Contains(c.Id) select c;
                }
            }
        }
    }

    
    /// <summary>
    /// Inherits the loading, sorting, columns and mapping key unchanged; only EntityName differs.
    /// </summary>
    public class EmployeeSelectionWindow : PayrollEmployeeSelectionWindow
    {
        public EmployeeSelectionWindow()
        {
        }

        public EmployeeSelectionWindow(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        protected override String EntityName => "Employees";
    }
}
