// Compile stand-in for Telerik UI for WPF (Telerik.Windows.Controls.GridView): RadGridView with its
// columns, group and filter descriptors, selection and cell double-click event; only what 021 calls.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs() { }
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>Collection whose change notifications can be held back while it is edited.</summary>
    public class ObservableItemCollection<T> : ObservableCollection<T>
    {
        int m_suspended;
        public void SuspendNotifications() => m_suspended++;
        public void ResumeNotifications() { if (m_suspended > 0 && --m_suspended == 0) OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset)); }
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e) { if (m_suspended == 0) base.OnCollectionChanged(e); }
    }
}

namespace Telerik.Windows.Controls
{
    public class SelectionChangeEventArgs : RadRoutedEventArgs { }

    public class GridViewColumn : FrameworkContentElement
    {
        public bool IsVisible { get; set; } = true;
        /// <summary>This stand-in filters nothing, so there is nothing to clear.</summary>
        public void ClearFilters() { }
    }

    public class RadGridView : Control
    {
        object m_selectedItem;
        public ObservableCollection<GridViewColumn> Columns { get; } = new ObservableCollection<GridViewColumn>();
        public Data.ObservableItemCollection<object> GroupDescriptors { get; } = new Data.ObservableItemCollection<object>();
        public Data.ObservableItemCollection<object> FilterDescriptors { get; } = new Data.ObservableItemCollection<object>();
        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;
        public object SelectedItem
        {
            get => m_selectedItem;
            set { m_selectedItem = value; SelectionChanged?.Invoke(this, new SelectionChangeEventArgs()); }
        }
        /// <summary>This stand-in draws no rows, so there is nothing to scroll.</summary>
        public void ScrollIntoView(object item) { }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewGroupPanel : Control { }

    public abstract class GridViewCellBase : Control
    {
        public static readonly RoutedEvent CellDoubleClickEvent = EventManager.RegisterRoutedEvent(
            "CellDoubleClick", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(GridViewCellBase));
    }
}
