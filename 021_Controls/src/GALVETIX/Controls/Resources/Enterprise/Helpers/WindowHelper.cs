using System.Windows;

namespace GALVETIX.Controls.Resources.Enterprise.Helpers
{
    public static class WindowHelper
    {
        /// <summary>The window that hosts the element, or null when it is not shown in one.</summary>
        public static Window FindWindow(DependencyObject element) => element == null ? null : Window.GetWindow(element);
    }
}
