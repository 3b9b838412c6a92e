// Stand-in for the host's RF API attributes (VALNEVIK.Huxley.RF.API.Core.Attributes).
using System;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.RF.API.Core.Attributes
{
    /// <summary>Names the data view model a workspace view model uses.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RFSubViewModelAttribute : Attribute
    {
        public RFSubViewModelAttribute(Type viewModelType, ViewModelUsage usage)
        {
        }
    }

    /// <summary>Description of a report, optionally for one compliance region or product only.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RFDescriptionAttribute : Attribute
    {
        public RFDescriptionAttribute()
        {
        }

        public RFDescriptionAttribute(string description)
        {
            Description = description;
        }

        public RFDescriptionAttribute(ComplianceRegion region, string description)
            : this(description)
        {
        }

        public string Description { get; set; }

        /// <summary>The description applies to this product only.</summary>
        public ProductCode ProductCode { get; set; }

        /// <summary>The description applies to every product but this one.</summary>
        public ProductCode ExcludedProductCode { get; set; }
    }
}
