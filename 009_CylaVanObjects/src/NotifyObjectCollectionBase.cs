using System.Collections.Specialized;

namespace CylaVan.Objects
{
  public class NotifyObjectCollectionBase<T> : ObjectCollectionBase<T>, INotifyCollectionChanged
    where T : ObjectBase
  {
    protected override void OnNotifyCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      // Null-conditional so raising with no subscribers is a no-op.
      GetNotifyCollectionHandler()?.Invoke(this, e);
    }

    event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
    {
      add
      {
        this.e_notifyCollectionChanged += value;
      }
      remove
      {
        this.e_notifyCollectionChanged -= value;
      }
    }
  }
}
