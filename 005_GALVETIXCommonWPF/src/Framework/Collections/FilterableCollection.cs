/*
 * Keeps a read-only, filtered copy of a source sequence attached to any WPF element. Setting the
 * ItemsSource or FilterProvider attached property passes the new value to a per-element
 * FilterableCollection. GetFilteredItemsSource creates that collection on first use and stores it
 * in a read-only attached property. The collection listens to both the source and the provider.
 * Source adds, removes, moves and replaces update the inner list item by item, while source resets
 * and provider Refilter events rebuild it.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace GALVETIX.Common.WPF.Framework.Collections
{
	public class FilterableCollection : ReadOnlyObservableCollection<object>
	{
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.RegisterAttached(nameof(ItemsSource),
				typeof(IEnumerable), typeof(FilterableCollection), new PropertyMetadata(null, OnItemsSourcePropertyChanged));
		/// <summary>
		/// The key stays private, so only GetFilteredItemsSource can store the collection; bindings
		/// read it through the public FilteredItemsSourceProperty.
		/// </summary>
		private static readonly DependencyPropertyKey FilteredItemsSourcePropertyKey = DependencyProperty.RegisterAttachedReadOnly("FilteredItemsSource",
				typeof(FilterableCollection), typeof(FilterableCollection), new PropertyMetadata(null));
		public static readonly DependencyProperty FilteredItemsSourceProperty = FilteredItemsSourcePropertyKey.DependencyProperty;
		public static readonly DependencyProperty FilterProviderProperty = DependencyProperty.RegisterAttached(nameof(FilterProvider),
				typeof(IFilterProvider), typeof(FilterableCollection), new PropertyMetadata(null, OnFilterProviderPropertyChanged));

		public static object GetItemsSource(DependencyObject obj)
		{
			return obj.GetValue(ItemsSourceProperty);
		}

		public static void SetItemsSource(DependencyObject obj, IEnumerable itemsSource)
		{
			obj.SetValue(ItemsSourceProperty, itemsSource);
		}

		private static void OnItemsSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			GetFilteredItemsSource(sender).ItemsSource = args.NewValue as IEnumerable;
		}

		/// <summary>
		/// The first call for an element creates and stores a new collection, and every later call
		/// returns that same instance. Both property-changed callbacks rely on this to reach a
		/// single shared collection.
		/// </summary>
		public static FilterableCollection GetFilteredItemsSource(DependencyObject obj)
		{
			var value = (obj.GetValue(FilteredItemsSourceProperty) as FilterableCollection);
			if (value == null)
			{
				value = new FilterableCollection();
				obj.SetValue(FilteredItemsSourcePropertyKey, value);
			}
			value.Owner = obj;
			return value;
		}

		public static IFilterProvider GetFilterProvider(DependencyObject obj)
		{
			return (IFilterProvider)obj.GetValue(FilterProviderProperty);
		}

		public static void SetFilterProvider(DependencyObject obj, IFilterProvider filterProvider)
		{
			obj.SetValue(FilterProviderProperty, filterProvider);
		}

		private static void OnFilterProviderPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			GetFilteredItemsSource(sender).FilterProvider = args.NewValue as IFilterProvider;
		}

		/// <summary>
		/// These defaults, a pass-through provider and an empty array, mean the members below never
		/// see null; assigning null falls back to the same values.
		/// </summary>
		private IFilterProvider filterProvider = DummyFilterProvider.Provider;
		private IEnumerable itemsSource = new object[] { };
		private readonly ObservableCollection<object> FilteredItems;

		private FilterableCollection()
					: base(new ObservableCollection<object>())
		{
			// Items is the ObservableCollection given to the base constructor, kept here with its
			// concrete type so it can be cleared, inserted into and removed from.
			FilteredItems = Items as ObservableCollection<object>;
		}

		internal DependencyObject Owner { get; set; }

		internal IFilterProvider FilterProvider
		{
			get => filterProvider;
			set
			{
				if (filterProvider == value)
					return;
				// The handler is removed from the old provider before the swap, so its Refilter
				// events stop reaching this collection.
				filterProvider.Refilter -= new EventHandler(filterProvider_Refilter);
				filterProvider = (value ?? DummyFilterProvider.Provider);
				filterProvider.Refilter += new EventHandler(filterProvider_Refilter);
				Refilter();
			}
		}

		internal IEnumerable ItemsSource
		{
			get => itemsSource;
			set
			{
				if (itemsSource == value)
					return;
				// The old source is unhooked first, so its later changes are no longer mirrored.
				if (itemsSource is INotifyCollectionChanged)
					(itemsSource as INotifyCollectionChanged).CollectionChanged -= itemsSource_CollectionChanged;
				itemsSource = value ?? new object[] { };
				if (itemsSource is INotifyCollectionChanged)
					(itemsSource as INotifyCollectionChanged).CollectionChanged += itemsSource_CollectionChanged;
				FilteredItems.Clear();
				Refilter();
			}
		}

		/// <summary>
		/// The list is rebuilt from scratch. While refiltering is set, the per-item notifications
		/// from Clear and Add are suppressed, so listeners see one Reset at the end. If the
		/// provider cannot filter, every source item is copied.
		/// </summary>
		public void Refilter()
		{
			refiltering = true;
			FilteredItems.Clear();
			if (FilterProvider.CanFilter)
			{
				foreach (var item in ItemsSource)
				{
					if (FilterProvider.FilterItem(item))
						FilteredItems.Add(item);
				}
			}
			else
			{
				foreach (var item in ItemsSource)
					FilteredItems.Add(item);
			}
			refiltering = false;
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		private void AddItems(IList items)
		{
			// Only a source that implements IList supports placing items in source order;
			// otherwise accepted items go to the single-argument overload.
			var itemsSourceList = ItemsSource as IList;
			if (itemsSourceList == null)
			{
				foreach (var item in items)
				{
					if (FilterProvider.FilterItem(item))
						AddItem(item);
				}
			}
			else
			{
				foreach (var item in items)
				{
					if (FilterProvider.FilterItem(item))
						AddItem(item, itemsSourceList);
				}
			}
		}

		private void AddItem(object item)
		{
		}

		/// <summary>
		/// Finds a position that keeps source order. It walks the source backwards from its end
		/// until it reaches the item, stepping index back each time the filtered tail matches the
		/// source element passed. Example: source [a,b,c,d] and filtered [a,d], adding b. Index
		/// starts at 2, d matches so index becomes 1, c does not match, then b stops the loop, and
		/// b is inserted at 1, giving [a,b,d].
		/// </summary>
		private void AddItem(object item, IList itemsSource)
		{
			int index = FilteredItems.Count;
			for (int i = itemsSource.Count - 1; !object.Equals(item, itemsSource[i]) && (index > 0); i--)
				if (object.Equals(FilteredItems[index - 1], itemsSource[i]))
					index--;
			FilteredItems.Insert(index, item);
		}

		private bool refiltering = false;
		/// <summary>
		/// Drops notifications raised during Refilter so only its final Reset is delivered.
		/// </summary>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
		{
			if (refiltering)
				return;
			base.OnCollectionChanged(args);
		}

		private void filterProvider_Refilter(object sender, EventArgs e)
		{
			Refilter();
		}

		/// <summary>
		/// Remove and Replace take old items out by equality, removing only the first match of
		/// each. Reset rebuilds through Refilter.
		/// </summary>
		private void itemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					AddItems(e.NewItems);
					break;
				case NotifyCollectionChangedAction.Move:
					foreach (var item in e.OldItems)
						FilteredItems.Remove(item);
					AddItems(e.OldItems);
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (var item in e.OldItems)
						FilteredItems.Remove(item);
					break;
				case NotifyCollectionChangedAction.Replace:
					foreach (var item in e.OldItems)
						FilteredItems.Remove(item);
					AddItems(e.NewItems);
					break;
				case NotifyCollectionChangedAction.Reset:
					FilteredItems.Clear();
					Refilter();
					break;
			}
		}

		/// <summary>
		/// Because CanFilter is false, Refilter copies every item, and FilterItem accepts
		/// everything. The empty event accessors make subscribing and unsubscribing do nothing.
		/// </summary>
		private class DummyFilterProvider : IFilterProvider
		{
			public static readonly DummyFilterProvider Provider = new DummyFilterProvider();

			public event EventHandler Refilter
			{
				add { }
				remove { }
			}

			public bool CanFilter { get { return false; } }

			public bool FilterItem(object item) { return true; }
		}
	}
}
