using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace ElteVel
{
    public static class WPF
    {
        /// Support class to jump hop through VisualTreeHelper hierarchy
        /// Get a element's ancestor, or itself, of a specified type.
        public static T FindAncestorOrSelf<T>(DependencyObject obj)
    where T : DependencyObject
        {
            // Starts at obj itself, so obj is returned when it is already a T. Null is returned
            // when no ancestor matches.
            for (; obj != null; obj = VisualTreeHelper.GetParent(obj))
            {
                if (obj is T) return (T)obj;
            }

            return null;
        }

        /// <summary>
        /// Depth-first, testing each child before descending into it. A T deep under the first
        /// child wins over a T directly under a later child. Returns null when none exists.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;

                if (child == null)
                    child = GetVisualChild<T>(v);
                if (child != null)
                    break;
            }

            return child;
        }

        /// <summary>
        /// Returns the children of the given parent of type T, searching the visual tree recursively.
        /// </summary>
        public static IEnumerable<T> GetVisualChildren<T>(DependencyObject parent)
    where T : DependencyObject
        {
            // Pre-order and lazy, so the tree is read as the caller enumerates and later changes
            // to it show up mid-walk.
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T)
                    yield return (T)child;

                var childrenOfType = GetVisualChildren<T>(child);
                foreach (var childOfType in childrenOfType)
                    yield return childOfType;
            }
        }

        /// <summary>
        /// Returns all children of the given parent, instead of just the immediate children.
        /// </summary>
        public static IEnumerable<FrameworkElement> GetAllVisualChildren(DependencyObject parent)
        {
            // Post-order: a child's descendants are yielded before the child itself. Nodes that
            // are not FrameworkElements are descended into but never returned.
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                // recursively go deeper
                var children = GetAllVisualChildren(child);
                foreach (var innerChild in children)
                    yield return innerChild;

                // give out if we are at FrameworkElement level
                if (child is FrameworkElement)
                    yield return (FrameworkElement)child;
            }
        }

        /// <summary>
        /// Returns the first immediate logical child of the given parent that is of type T.
        /// </summary>
        public static T GetLogicalChild<T>(DependencyObject parent)
            where T : DependencyObject
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent))
            {
                if (child is T)
                    return (T)child;
            }

            return default(T);
        }

        /// <summary>
        /// Returns all logical descendants of the given parent that are of type T, searched level by level.
        /// </summary>
        public static IEnumerable<T> GetLogicalChildren<T>(DependencyObject parent)
            where T : DependencyObject
        {
            // Because this is an iterator, the null check throws on first enumeration, not at the
            // call.
            if (parent == null)
                throw new System.ArgumentNullException("parent");

            // Breadth-first. Logical children that are not DependencyObjects, such as plain
            // strings, are neither returned nor searched.
            var queue = new System.Collections.Generic.Queue<DependencyObject>(new[] { parent });
            while (queue.Any())
            {
                var reference = queue.Dequeue();
                var children = LogicalTreeHelper.GetChildren(reference).OfType<DependencyObject>();
                foreach (var o in children)
                {
                    if (o is T)
                        yield return (T)o;
                    queue.Enqueue(o);
                }
            }
        }

        /// <summary>
        /// Sets Foreground to black and Background to white by reflection on every element that has
        /// a property with those names. This overrides styles and bindings. The list is taken first
        /// so the walk ends before any property changes.
        /// </summary>
        public static void Update_UI_HighContrast(DependencyObject parent)
        {
            var visualChildren = WPF.GetAllVisualChildren(parent).ToList();

            foreach (FrameworkElement fElement in visualChildren)
            {
                if (fElement.GetType().GetProperty("Foreground") != null)
                {
                    PropertyInfo PInfo = fElement.GetType().GetProperty("Foreground");
                    PInfo.SetValue(fElement, Brushes.Black);
                }

                if (fElement.GetType().GetProperty("Background") != null)
                {
                    PropertyInfo PInfo = fElement.GetType().GetProperty("Background");
                    PInfo.SetValue(fElement, Brushes.White);
                }
            }
        }

    }
}
