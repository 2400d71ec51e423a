/*
 * ObjectBase subclass whose ObjectType is fixed by the constructor used, and is
 * default(ObjectType) otherwise.
 */
using BelneLin.Common;

namespace CylaVan.Objects
{
  public class FakeObjectBase : ObjectBase
  {
    public FakeObjectBase()
    {
    }
    public FakeObjectBase(string name)
    {
      Name = name;
    }
    public FakeObjectBase(ObjectType objectType)
    {
      ObjectType = objectType;
    }
    public override ObjectType ObjectType { get; }
  }
}
