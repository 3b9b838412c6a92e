// Stand-in for host extension methods on System/WPF types that live in namespaces the module imports for
// them: VALNEVIK.Huxley.RF.Core.Presentation.Controls (CollectionViewGroup) and
// VALNEVIK.Huxley.ApplicationServices.ImportExport (sequences).
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls
{
    public static class CollectionViewGroupExtensions
    {
        /// <summary>The first item of type T in the group, looking into subgroups in order, or null.</summary>
        public static T FirstDataModel<T>(this CollectionViewGroup group) where T : class
        {
            if (group == null)
            {
                return null;
            }

            foreach (var item in group.Items)
            {
                var subGroup = item as CollectionViewGroup;
                var match = subGroup != null ? subGroup.FirstDataModel<T>() : item as T;
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }
    }
}

namespace VALNEVIK.Huxley.ApplicationServices.ImportExport
{
    public static class EnumerableExtensions
    {
        /// <summary>The position of the first item that matches, or -1.</summary>
        public static int FirstIndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }
    }
}
