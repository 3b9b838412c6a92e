// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.CustomizableFields.

namespace VALNEVIK.Huxley.API.CustomizableFields
{
    public enum CustomFieldEntityType
    {
        Supplier,
    }
}
