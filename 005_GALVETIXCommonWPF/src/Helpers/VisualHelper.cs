using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace GALVETIX.Common.WPF.Helpers
{
    /// <summary>
    /// Walks the visual tree (the logical parent where an element has no visual one) and loads
    /// default styles from a component's XAML dictionaries.
    /// </summary>
    public static class VisualHelper
    {
        /// <summary>Parents from the nearest up to the root.</summary>
        public static IEnumerable<DependencyObject> EnumerateParents(this DependencyObject element)
        {
            for (var parent = GetParent(element); parent != null; parent = GetParent(parent))
                yield return parent;
        }

        /// <summary>Visual descendants, nearest levels first.</summary>
        public static IEnumerable<DependencyObject> EnumerateChildren(this DependencyObject element)
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(element);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                if (!(current is Visual || current is Visual3D))
                    continue;
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                {
                    var child = VisualTreeHelper.GetChild(current, i);
                    yield return child;
                    queue.Enqueue(child);
                }
            }
        }

        public static IEnumerable<T> FindChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.EnumerateChildren().OfType<T>();
        }

        public static T FindAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            return element.EnumerateParents().OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Reads the resource keyed by <paramref name="key"/> from the XAML dictionary at
        /// <paramref name="path"/> inside <paramref name="assembly"/>; false when the dictionary or
        /// the key is not there.
        /// </summary>
        public static bool TryLoadFromResource(Assembly assembly, string path, object key, out object resource)
        {
            resource = null;
            try
            {
                var dictionary = new ResourceDictionary
                {
                    Source = new Uri("/" + assembly.GetName().Name + ";component/" + path.TrimStart('/'), UriKind.Relative)
                };
                resource = dictionary[key];
            }
            catch (Exception)
            {
                resource = null;
            }
            return resource != null;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element is Visual || element is Visual3D)
                return VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element);
            return LogicalTreeHelper.GetParent(element);
        }
    }
}
