// Stand-in for the host's WPF tree helpers: the extension methods of VisualTreeHelperEx (placed in VALNEVIK.Huxley.RF,
// which encloses every module namespace, so that files importing both VALNEVIK.Huxley.RF.Utilities and
// VALNEVIK.Huxley.UI.Utilities still see one VisualTreeHelperEx) and the static helpers LogicalTreeHelperEx/
// VisualTreeHelperEx of VALNEVIK.Huxley.UI.Utilities.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace VALNEVIK.Huxley.RF
{
    /// <summary>Visual tree searches and size helpers, as extension methods.</summary>
    public static class VisualTreeHelperEx
    {
        /// <summary>The first descendant of type T (direct children only unless recursive), or null.</summary>
        public static T GetChildByType<T>(this DependencyObject parent, bool recursive) where T : DependencyObject
        {
            foreach (var child in TreeWalker.VisualChildren(parent))
            {
                var match = child as T;
                if (match != null)
                {
                    return match;
                }
            }

            if (recursive)
            {
                foreach (var child in TreeWalker.VisualChildren(parent))
                {
                    var match = child.GetChildByType<T>(true);
                    if (match != null)
                    {
                        return match;
                    }
                }
            }

            return null;
        }

        /// <summary>All descendants of type T (direct children only unless recursive), in tree order.</summary>
        public static List<T> GetChildsByType<T>(this DependencyObject parent, bool recursive) where T : DependencyObject
        {
            var result = new List<T>();
            TreeWalker.CollectVisual(parent, recursive, result);
            return result;
        }

        /// <summary>The element itself or the nearest visual ancestor of type T, or null.</summary>
        public static T GetSelfAndParentByType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var current = element; current != null; current = TreeWalker.VisualParent(current))
            {
                var match = current as T;
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }

        /// <summary>The nearest visual ancestor of type T at most maxLevel levels up, or null.</summary>
        public static T GetParentByType<T>(DependencyObject element, int maxLevel) where T : DependencyObject
        {
            var current = TreeWalker.VisualParent(element);
            for (var level = 1; current != null && level <= maxLevel; level++)
            {
                var match = current as T;
                if (match != null)
                {
                    return match;
                }

                current = TreeWalker.VisualParent(current);
            }

            return null;
        }

        /// <summary>The element itself when it is a T, followed by its descendants of type T.</summary>
        public static List<T> GetSelfAndChildsByType<T>(this DependencyObject element, bool recursive) where T : DependencyObject
        {
            var result = new List<T>();
            var self = element as T;
            if (self != null)
            {
                result.Add(self);
            }

            TreeWalker.CollectVisual(element, recursive, result);
            return result;
        }

        /// <summary>The element itself or a descendant of type T with the given Name, or null.</summary>
        public static T GetSelfAndChildsByTypeAndName<T>(this DependencyObject element, string name, bool recursive) where T : FrameworkElement
        {
            var self = element as T;
            if (self != null && self.Name == name)
            {
                return self;
            }

            foreach (var candidate in element.GetChildsByType<T>(recursive))
            {
                if (candidate.Name == name)
                {
                    return candidate;
                }
            }

            return null;
        }

        /// <summary>The value, or 0 when it is NaN or infinite and so cannot be used for layout.</summary>
        public static double GetUIUsableValue(this double value)
        {
            return double.IsNaN(value) || double.IsInfinity(value) ? 0d : value;
        }

        /// <summary>The rendered size of the element, with unusable values taken as 0.</summary>
        public static Size GetUIUsableSize(this FrameworkElement element)
        {
            return new Size(element.ActualWidth.GetUIUsableValue(), element.ActualHeight.GetUIUsableValue());
        }
    }

    internal static class TreeWalker
    {
        internal static IEnumerable<DependencyObject> VisualChildren(DependencyObject parent)
        {
            if (parent is Visual || parent is Visual3D)
            {
                var count = VisualTreeHelper.GetChildrenCount(parent);
                for (var i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(parent, i);
                }
            }
        }

        internal static IEnumerable<DependencyObject> LogicalChildren(DependencyObject parent)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent))
            {
                var dependencyChild = child as DependencyObject;
                if (dependencyChild != null)
                {
                    yield return dependencyChild;
                }
            }
        }

        internal static DependencyObject VisualParent(DependencyObject element)
        {
            return element is Visual || element is Visual3D
                ? VisualTreeHelper.GetParent(element)
                : LogicalTreeHelper.GetParent(element);
        }

        internal static void CollectVisual<T>(DependencyObject parent, bool recursive, List<T> result) where T : DependencyObject
        {
            foreach (var child in VisualChildren(parent))
            {
                var match = child as T;
                if (match != null)
                {
                    result.Add(match);
                }

                if (recursive)
                {
                    CollectVisual(child, true, result);
                }
            }
        }

        internal static void CollectLogical<T>(DependencyObject parent, bool recursive, List<T> result) where T : DependencyObject
        {
            foreach (var child in LogicalChildren(parent))
            {
                var match = child as T;
                if (match != null)
                {
                    result.Add(match);
                }

                if (recursive)
                {
                    CollectLogical(child, true, result);
                }
            }
        }
    }
}

namespace VALNEVIK.Huxley.UI.Utilities
{
    using VALNEVIK.Huxley.RF;

    /// <summary>Logical tree searches.</summary>
    public static class LogicalTreeHelperEx
    {
        public static List<T> GetChildrenByType<T>(DependencyObject parent, bool recursive) where T : DependencyObject
        {
            var result = new List<T>();
            TreeWalker.CollectLogical(parent, recursive, result);
            return result;
        }

        /// <summary>The nearest logical ancestor of type T at most maxLevel levels up, or null.</summary>
        public static T GetParentByType<T>(DependencyObject element, int maxLevel) where T : DependencyObject
        {
            var current = LogicalTreeHelper.GetParent(element);
            for (var level = 1; current != null && level <= maxLevel; level++)
            {
                var match = current as T;
                if (match != null)
                {
                    return match;
                }

                current = LogicalTreeHelper.GetParent(current);
            }

            return null;
        }
    }

    /// <summary>Visual tree searches.</summary>
    public static class VisualTreeHelperEx
    {
        public static List<T> GetChildsByType<T>(DependencyObject parent, bool recursive) where T : DependencyObject
        {
            var result = new List<T>();
            TreeWalker.CollectVisual(parent, recursive, result);
            return result;
        }
    }
}
