using System.Collections.Generic;
using System.Windows;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  /// <summary>
  /// Selection list of activities, shown as activity ID and name, looked up as the Activity set
  /// type.
  /// </summary>
  public class ActivitiesSelectionWindow : BaseEntitySelectionWindow<RFActivityFilterDataModel>
  {
    private IEnumerable<RFActivityFilterDataModel> _entityList;

    private List<ColumnInfo> _columns;

    public ActivitiesSelectionWindow()
    {
    }

    public ActivitiesSelectionWindow(IEnumerable<int> preSelectedIds)
      : base(preSelectedIds)
    { }


    protected override SetType? LookupEntityType
    {
      get { return SetType.Activity; }
    }

    /// <summary>
    /// The base reset runs first, then the local cache is cleared so the next EntityList read
    /// fetches again.
    /// </summary>
    protected override void ResetEntityList()
    {
      base.ResetEntityList();
      _entityList = null;
    }

    public override IEnumerable<RFActivityFilterDataModel> EntityList
    {
      get
      {
        if (_entityList == null)
        {
          // Loads through the base helper keyed by the Activities filter type, with the factory
          // call as the data source.
          _entityList = GetEntityList(ReportFilterTypes.Activities, () => RFDataViewModelFactory.GetActivityFilterDataModels());
        }
        return (_entityList);
      }
    }

    public override IEnumerable<ColumnInfo> Columns
    {
      get
      {
        if (_columns == null)
        {
          _columns = new List<ColumnInfo>();

          _columns.Add(new ColumnInfo { HeaderText = "Activity ID", DataProperty = "Identifier" });
          _columns.Add(new ColumnInfo { HeaderText = "Name", DataProperty = "Name" });
        }
        return _columns;
      }
    }

    /// <summary>
    /// Gets or sets the selected ItemIds.  This displays the list of selected ItemIds.
    /// When a custom field is used in a report, you need to tell the viewmodel which property contains the selected ids.  
    /// Use the <see cref="FieldMapperAttribute" /> constructor with a unique value. Be sure to add the same value for enumerations used for 
    /// ReportFilterPropertyAttributes.
    /// </summary>
    /// <value>The selected item ids.  A null value means "All ItemIds"</value>
    [FieldMapper(MappingKeys.ItemIds)]
    public override IEnumerable<int> SelectedValues
    {
      get { return base.SelectedValues; }
      set { base.SelectedValues = value; }
    }

    protected override string EntityName
    {
      get { return "Activities"; }
    }

    /// <summary>
    /// These id's must be unique for all controls. See the FieldMapperAttribute for more information
    /// </summary>
    public enum MappingKeys
    {
      ItemIds
    }

  }
}
