using System.Collections.Generic;
using System.Text;

namespace BelneLin.Common
{
    /// <summary>
    /// A change of a collection: what happened to which object, or, for a change made of several
    /// changes, the list of them.
    /// </summary>
    public interface IBindableCollectionEventArgs<IDENT, T>
    {
        ChangeAction Action { get; }
        T ChangedObject { get; }
        IEnumerable<IBindableCollectionEventArgs<IDENT, T>> Changes { get; }
        void Dump(StringBuilder sb);
    }

    /// <summary>
    /// A change of a collection whose objects are known by an Int32 id.
    /// </summary>
    public interface IBindableCollectionEventArgs<T> : IBindableCollectionEventArgs<int, T>
    {
    }
}
