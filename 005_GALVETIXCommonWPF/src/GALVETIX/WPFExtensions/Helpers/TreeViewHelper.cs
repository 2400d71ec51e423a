using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace GALVETIX.WPFExtensions.Helpers
{
    public static class TreeViewHelper
    {
        /// <summary>
        /// The container generated for <paramref name="item"/> anywhere below
        /// <paramref name="parent"/> (only levels whose containers exist are searched); null if none.
        /// </summary>
        public static T FindContainerHierarchically<T>(ItemsControl parent, object item) where T : DependencyObject
        {
            if (parent == null || item == null)
                return null;
            if (parent.ItemContainerGenerator.ContainerFromItem(item) is T container)
                return container;
            foreach (object child in parent.Items)
            {
                if (parent.ItemContainerGenerator.ContainerFromItem(child) is ItemsControl childControl)
                {
                    T found = FindContainerHierarchically<T>(childControl, item);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>The items from the top level down to the one shown by <paramref name="treeViewItem"/>.</summary>
        public static IEnumerable<object> GetItemRouteFromTreeViewItem(TreeViewItem treeViewItem)
        {
            var route = new List<object>();
            ItemsControl current = treeViewItem;
            while (current is TreeViewItem)
            {
                ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(current);
                object item = owner?.ItemContainerGenerator.ItemFromContainer(current);
                route.Insert(0, item == null || item == DependencyProperty.UnsetValue ? current : item);
                current = owner;
            }
            return route;
        }
    }
}
