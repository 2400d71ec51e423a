/*
 * Event arguments carrying an object and a RealChange flag, both fixed at construction.
 */
using BelneLin.Common;
namespace CylaVan.Objects
{
  public class ObjectChangedArgs<T> : ObjectEventArgs<T>
  {
    public ObjectChangedArgs(T obj, bool realChange)
      : base(obj)
    {
      RealChange = realChange;
    }
    public bool RealChange { get; }
  }
}
