/*
 * Recursively walks widget trees through WidgetContainer.Widgets to list every descendant, push
 * one IsShown value through a subtree, or find the first widget of a given type. Only widgets that
 * are WidgetContainer instances are descended into.
 */
using System.Collections.Generic;

namespace GALVETIX.AppFramework.UICore.Helpers
{
    public static class FrameworkHelper
    {
        public static IEnumerable<Widget> GetAllChildWidgetsFromContainer(WidgetContainer container)
        {
            List<Widget> widgets = new List<Widget>();

            // All direct children come first, ahead of any grandchild, and the container itself is
            // not included.
            widgets.AddRange(container.Widgets);

            for (int i = 0; i < container.Widgets.Count; i++)
            {
                if (container.Widgets[i] is WidgetContainer)
                {
                    // Each nested container's descendants are appended after all direct children,
                    // in child order.
                    widgets.AddRange(GetAllChildWidgetsFromContainer(container.Widgets[i] as WidgetContainer));
                }
            }

            return widgets;
        }

        public static void SetIsShownToAllChildWidgets(Widget parent, bool IsShownValue)
        {
            // The parent is set before its children, so the whole subtree ends with the same
            // value.
            parent.IsShown = IsShownValue;
            if (parent is WidgetContainer)
            {
                WidgetContainer container = parent as WidgetContainer;

                for (int i = 0; i < container.Widgets.Count; i++)
                {
                    SetIsShownToAllChildWidgets(container.Widgets[i], IsShownValue);
                }
            }
        }

        public static T GetRequiredContainer<T>(WidgetContainer container) where T : class
        {
            // The starting container is tested first, so a match there skips the search of its
            // children.
            T requiredContainer = container as T;
            if (requiredContainer != null)
            {
                return requiredContainer;
            }

            foreach (Widget w in container.Widgets)
            {
                requiredContainer = w as T;
                if (requiredContainer != null) return requiredContainer;

                if (w is WidgetContainer wc)
                {
                    // The search is depth-first: a child container's whole subtree is checked
                    // before its next sibling, and null is returned only when nothing matches.
                    T temp = GetRequiredContainer<T>(wc);
                    if (temp != null) return temp;
                }

            }

            return null;
        }
    }
}
