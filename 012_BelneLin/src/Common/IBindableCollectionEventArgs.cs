using System.Collections.Generic;
using System.Text;

namespace BelneLin.Common
{
    /// <summary>
    /// A change of a collection: what happened to which object, or, for a change made of several
    /// changes, the list of them. Covariant in T, so a change of a derived type (the client's
    /// BaseGpsMapObject events) reaches handlers of its base type (the BaseMapObject collection).
    /// </summary>
    public interface IBindableCollectionEventArgs<IDENT, out T>
    {
        ChangeAction Action { get; }
        T ChangedObject { get; }
        IEnumerable<IBindableCollectionEventArgs<IDENT, T>> Changes { get; }
        void Dump(StringBuilder sb);
    }

    /// <summary>
    /// A change of a collection whose objects are known by an Int32 id.
    /// </summary>
    public interface IBindableCollectionEventArgs<out T> : IBindableCollectionEventArgs<int, T>
    {
    }
}
