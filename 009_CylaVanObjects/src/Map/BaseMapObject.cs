namespace CylaVan.Objects.Map
{
  /// <summary>
  /// Base of every object placed on the map (shapes, icons, beacons, rulers).
  /// </summary>
  public abstract class BaseMapObject : ObjectBase
  {
    protected BaseMapObject() { }

    protected BaseMapObject(int id) { ID = id; }
  }

  public class MapObjectCollection : ObjectCollectionBase<BaseMapObject>
  {
  }
}
