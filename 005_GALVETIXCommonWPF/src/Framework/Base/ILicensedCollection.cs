using System.Collections.Generic;

namespace GALVETIX.Common.WPF.Framework.Base
{
	/// <summary>
	/// Covariant in T, so a collection of a derived licensed type can be used as a collection of
	/// its base type.
	/// </summary>
	public interface ILicensedCollection<out T> : IEnumerable<T> where T : ILicensedObject
	{
		/// <summary>
		/// Gets the number of items in the list, taking account of the current filter,
		/// if one is in use.
		/// </summary>
		/// <value>The number of items.</value>
		int Count { get; }

		/// <summary>
		/// Gets the collection item at the specified index, taking account of the
		/// current filter, if one is in use.
		/// </summary>
		/// <value>The collection item, or <c>null</c> if the index is out of range.</value>
		T this[int index] { get; }

		void UpdateCollection();
	}
}
