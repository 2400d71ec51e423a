/*
 * Selects a ComboBox's only item automatically: after any change to its item collection that
 * leaves exactly one item, that item becomes the selection. OnAttached subscribes the handler and
 * OnDetaching removes it.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace GALVETIX.Controls.Resources.Enterprise.Helpers
{
    public class SelectFirstItemComboBoxBehavior : Behavior<ComboBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            ((INotifyCollectionChanged)AssociatedObject.Items).CollectionChanged += handleCollectionChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            ((INotifyCollectionChanged)AssociatedObject.Items).CollectionChanged -= handleCollectionChanged;
        }

        private void handleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change counts, so removing items down to one also selects the remaining one;
            // zero or several items leave the selection alone.
            if (AssociatedObject.Items.Count == 1)
            {
                AssociatedObject.SelectedItem = AssociatedObject.Items.Cast<object>().First();
            }
        }
    }
}
