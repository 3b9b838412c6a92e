using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Core.Services.Data;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  /// <summary>
  /// Selection list that merges employee and supplier cards into one list, sorted by card name.
  /// </summary>
  public class EmployeeSuppliersSelectionWindow : CardsSelectionWindow
  {

    private IEnumerable<RFCardFilterDataModel> _entityList;
    private IEnumerable<RFCardFilterDataModel> _entitySupplierList;

    private List<ColumnInfo> _columns;

    public EmployeeSuppliersSelectionWindow()
    {
    }

    public EmployeeSuppliersSelectionWindow(IEnumerable<int> preSelectedIds)
      : base(preSelectedIds)
    { }

    protected override string EntityName
    {
      get { return "Employees/Suppliers"; }
    }

    /// <summary>
    /// These id's must be unique for all controls. See the FieldMapperAttribute for more information
    /// </summary>
    public enum MappingKeys
    {
      EmployeeSuppliers
    }

    /// <summary>
    /// Gets or sets the selected ItemIds.  This displays the list of selected ItemIds.
    /// When a custom field is used in a report, you need to tell the viewmodel which property contains the selected ids.  
    /// Use the <see cref="FieldMapperAttribute" /> constructor with a unique value. Be sure to add the same value for enumerations used for 
    /// ReportFilterPropertyAttributes.
    /// </summary>
    /// <value>The selected item ids.  A null value means "All ItemIds"</value>
    [FieldMapper(MappingKeys.EmployeeSuppliers)]
    public override IEnumerable<int> SelectedValues
    {
      get { return base.SelectedValues; }
      set { base.SelectedValues = value; }
    }


    protected override SetType? LookupEntityType
    {
      get { return SetType.Card; }
    }

    /// <summary>
    /// Both cached lists are cleared together, because EntityList only reloads when the employee
    /// list is null.
    /// </summary>
    protected override void ResetEntityList()
    {
      base.ResetEntityList();
      _entityList = null;
      _entitySupplierList = null;
    }

    public override IEnumerable<RFCardFilterDataModel> EntityList
    {
      get
      {
        if (_entityList == null)
        {
          // The user's search-by-id preference is read once and passed to both card lookups so
          // they match.
          var searchById = RFDataViewModelFactory.GetCurrentUserPreferences().SearchCustomersById;

          _entityList = CardFilterData.GetCardFilterList(CardType.Employee, searchById);
          _entitySupplierList = CardFilterData.GetCardFilterList(CardType.Supplier, searchById);
        }

        // Union drops entries that compare equal, so a card found in both lists appears once; the
        // result is then ordered by name.
        return _entityList.Union(_entitySupplierList).OrderBy(t => t.CardName);
      }
    }

    public override IEnumerable<ColumnInfo> Columns
    {
      get
      {
        if (_columns == null)
        {
          _columns = new List<ColumnInfo>();

          _columns.Add(new ColumnInfo { HeaderText = "Name", DataProperty = "CardName" });
          _columns.Add(new ColumnInfo { HeaderText = "Card ID", DataProperty = "Identifier" });
          // The type column tells employees and suppliers apart in the merged list.
          _columns.Add(new ColumnInfo { HeaderText = "Type", DataProperty = "TypeName" });

        }
        return _columns;
      }
    }

  }
}
