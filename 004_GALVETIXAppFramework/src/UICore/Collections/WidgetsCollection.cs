namespace GALVETIX.AppFramework.UICore.Collections
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// The child widgets of a container: each added widget gets the container as its Container,
    /// and a removed one loses it.
    /// </summary>
    public class WidgetsCollection : ObservableCollection<Widget>
    {
        private readonly WidgetContainer m_owner;

        public WidgetsCollection(WidgetContainer owner)
        {
            m_owner = owner;
        }

        /// <summary>Takes the widget out without going back to the container (its RemoveWidget calls this).</summary>
        internal bool RemoveInternal(Widget widget)
        {
            return Remove(widget);
        }

        protected override void InsertItem(int index, Widget item)
        {
            base.InsertItem(index, item);
            item.Container = m_owner;
            m_owner.OnNewItemAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            Widget item = this[index];
            base.RemoveItem(index);
            if (item.Container == m_owner)
                item.Container = null;
        }

        protected override void ClearItems()
        {
            foreach (Widget item in this)
                if (item.Container == m_owner)
                    item.Container = null;
            base.ClearItems();
        }
    }
}
