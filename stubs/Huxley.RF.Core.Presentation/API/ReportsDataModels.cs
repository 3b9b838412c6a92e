// Stand-in for the host's report data-model contracts (VALNEVIK.Huxley.RF.API.Reports.DataModels).
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.API.Reports.DataModels
{
    /// <summary>Labels and values of the custom lists of an entity type.</summary>
    public interface IRFCustomListDataModel
    {
        string GetLabel(CustomListType listType, int index);

        IEnumerable<string> GetValues(CustomListType listType, int index);
    }

    /// <summary>Labels of the custom fields of an entity type.</summary>
    public interface IRFCustomFieldDataModel
    {
        string GetLabel(CustomFieldType fieldType, int index);
    }

    /// <summary>A view model that offers the custom lists of its entities.</summary>
    public interface ICustomFieldAndListDataModel
    {
        IRFCustomListDataModel CustomListDataModel { get; }
    }
}
