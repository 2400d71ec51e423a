using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace GALVETIX.Controls.Resources.Style.Windows
{
    /// <summary>
    ///     Prevents the mouse scroll to change the selected item in comboboxes, but allows the use of up/down arrows.
    /// </summary>
    public class PreventScrollInComboboxBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.RequestBringIntoView += AssociatedObject_RequestBringIntoView;
        }

        private void AssociatedObject_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // When an arrow key is held, bring-into-view is allowed, so keyboard navigation still
            // scrolls to the selected item.
            if (Keyboard.IsKeyDown(Key.Down) || Keyboard.IsKeyDown(Key.Up))
                return;

            // In every other case the request is marked handled and never reaches an enclosing
            // scroll viewer, so mouse-driven requests cause no scrolling.
            e.Handled = true;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Unsubscribing drops the reference from the element to this behaviour, so a detached
            // behaviour stops reacting and can be collected.
            AssociatedObject.RequestBringIntoView -= AssociatedObject_RequestBringIntoView;
        }
    }
}
