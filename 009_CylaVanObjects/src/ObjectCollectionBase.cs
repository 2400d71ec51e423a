using System;
using System.Collections.Generic;
using System.Linq;
using BelneLin.Common;

namespace CylaVan.Objects
{
	/// <summary>
	/// ID: Int32.
	/// </summary>
	public class ObjectCollectionBase<T> : ObjectCollectionBase<Int32, T>, IObjectCollectionBase<T>
		where T : ObjectBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:ObjectCollectionBase`1"/> class with unlimited capacity.
		/// </summary>
		public ObjectCollectionBase() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ObjectCollectionBase`1"/> class.
		/// </summary>
		/// <param name="limitCount">The initial limit count.</param>
		public ObjectCollectionBase(int limitCount) : base(limitCount) { }

		/// <summary>
		/// Occurs when the collection changes.
		/// </summary>
		public event EventHandler<BindableCollectionEventArgs2<T>> CollectionChanged;

		/// <summary>
		/// Re-wraps the base event args in the Int32-keyed subclass so subscribers get the typed
		/// BindableCollectionEventArgs2&lt;T&gt;.
		/// </summary>
		protected override void raiseCollectionChanged(BindableCollectionEventArgs2<Int32, T> e)
		{
			BindableCollectionEventArgs2<T> be;
			if (e.Changes == null)
			{
				be = new BindableCollectionEventArgs2<T>(e.ChangedObject, e.Action);
			}
			else
			{
				// Nested changes are rebuilt one level deep from each entry's object and action;
				// any deeper changes are dropped.
				be = new BindableCollectionEventArgs2<T>(e.Changes.Select((c) => new BindableCollectionEventArgs2<T>(c.ChangedObject, c.Action)));
			}

			ActivatorHelper.RaiseEvent(CollectionChanged, this, be);
		}

		#region IObjectCollectionBase<T> Members

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="item">The object to add to the collection.</param>
		public void Add(IObjectBase<T> item)
		{
			// The casts in these interface methods throw InvalidCastException when the item is not
			// a T.
			base.Add((T)item);
		}


		/// <summary>
		/// Updates the specified object in the collection.
		/// </summary>
		/// <param name="item">The object to update in the collection.</param>
		public void Update(IObjectBase<T> item)
		{
			Update((T)item);
		}

		/// <summary>
		/// Removes the specified value from the collection.
		/// </summary>
		/// <param name="item">The object to remove from the collection.</param>
		public void Remove(IObjectBase<T> item)
		{
			base.Remove((T)item);
		}

		/// <summary>
		/// Allowses the update operation.
		/// </summary>
		/// <param name="currentItem">The current item.</param>
		/// <param name="newItem">The new item.</param>
		public bool AllowUpdate(IObjectBase<T> currentItem, IObjectBase<T> newItem)
		{
			return AllowUpdate((T)currentItem, (T)newItem);
		}

		public void RaiseRemoveEvent(IObjectBase<T> item)
		{
			// Raises only the change notification; the item is not removed from the collection
			// here.
			OnCollectionChanged(new BindableCollectionEventArgs2<Int32, T>((T)item, ChangeAction.Remove));
		}

		#endregion
	}

}
