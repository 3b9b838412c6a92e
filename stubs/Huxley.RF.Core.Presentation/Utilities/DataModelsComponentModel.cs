// Stand-in for the host's data-model sorting metadata (VALNEVIK.Huxley.RF.Data.Models.ComponentModel).
using System;

namespace VALNEVIK.Huxley.RF.Data.Models.ComponentModel
{
    /// <summary>Marks a data model type whose SortableField properties can be offered for sorting.</summary>
    public interface IRFSortingEx
    {
    }

    /// <summary>Marks a property that can be sorted on; Description is its display text.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SortableFieldAttribute : Attribute
    {
        public string Description { get; set; }
    }
}
