/*
 * Attached to a ComboBox, this behaviour swallows every RequestBringIntoView event raised inside
 * it, so selecting or focusing an element does not make an enclosing ScrollViewer scroll to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace GALVETIX.Common.WPF.AttachedBehaviours
{
    /// <summary>
    /// Отключить автоматическую прокрутку в ComboBox
    /// </summary>
    public class DisableAutoScrollBehaviour: Behavior<ComboBox>
    {
        /// <inheritdoc/>
        protected override void OnAttached()
        {
            base.OnAttached();
            // The true argument makes the handler run even for events already marked handled.
            this.AssociatedObject.AddHandler(FrameworkElement.RequestBringIntoViewEvent, new RoutedEventHandler(AssociatedObject_Request), true);
        }

        private void AssociatedObject_Request(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <inheritdoc/>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.RemoveHandler(FrameworkElement.RequestBringIntoViewEvent, new RoutedEventHandler(AssociatedObject_Request));
        }
    }
}
