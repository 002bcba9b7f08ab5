/*
 * Walks up from an element through visual parents, falling back to logical parents, until it
 * reaches an ancestor of the requested type that passes an optional predicate, or returns null at
 * the root.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WpfControls.Helpers
{
    public static class MyVisualTreeHelper
    {
        /// <summary>
        /// Lets the unfiltered overload reuse the predicate overload.
        /// </summary>
        static private bool AlwaysTrue<T>(T obj)
        {
            return true;
        }

        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            return FindParent<T>(child, AlwaysTrue<T>);
        }

        public static T FindParent<T>(DependencyObject child, System.Predicate<T> predicate)
            where T : DependencyObject
        {
            // The search starts at the parent, so the child itself is never returned.
            DependencyObject parent = GetParent(child);

            if (parent == null)
                return null;
            else if (parent is T && predicate((T)parent))
                return parent as T;
            else
                return FindParent<T>(parent, predicate);
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            DependencyObject parent = null;

            // First try to obtain parent the normal way
            if (child is Visual || child is Visual3D)
                parent = VisualTreeHelper.GetParent(child);

            // If normal way is not possible fall back to logical one
            return parent ?? LogicalTreeHelper.GetParent(child);
        }
    }
}
