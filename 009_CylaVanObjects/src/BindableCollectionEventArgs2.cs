using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection.Emit;
using System.Linq.Expressions;
using System.Text;
using BelneLin.Common;
using System.Collections;

namespace CylaVan.Objects
{
	/// <summary>
	/// Nested collection change event arguments.
	/// </summary>
	public class BindableCollectionEventArgs2<T> : BindableCollectionEventArgs2<Int32, T>, IBindableCollectionEventArgs<T>
		where T : ObjectBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:BindableCollectionEventArgs2{T}"/> class.
		/// </summary>
		/// <param name="obj">The changed item.</param>
		/// <param name="action">The action, performed over the underlining object.</param>
		public BindableCollectionEventArgs2(T obj, ChangeAction action) : base(obj, action)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableCollectionEventArgs2{T}"/> class.
		/// </summary>
		/// <param name="changes">The changes.</param>
		public BindableCollectionEventArgs2(IEnumerable<BindableCollectionEventArgs2<T>> changes) : base(changes)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:BindableCollectionEventArgs2`1" /> class.
		/// </summary>
		/// <param name="reader">The binary reader.</param>
		/// <param name="objectFactory">The object factory.</param>
		public BindableCollectionEventArgs2(BinaryReader reader, IObjectFactory objectFactory) : base(reader, objectFactory)
		{
		}

		public new IEnumerable<BindableCollectionEventArgs2<T>> ChangesEx
		{
			get
			{
				if (Changes != null)
				{
					// Entries of another type are rewrapped as BindableCollectionEventArgs2<T>
					// from their changed object and action.
					foreach (var c in Changes)
						yield return c as BindableCollectionEventArgs2<T> ?? new BindableCollectionEventArgs2<T>(c.ChangedObject, c.Action);
				}
			}
		}
	}

	/// <summary>
	/// Nested collection change event arguments.
	/// </summary>
	public class BindableCollectionEventArgsGuid2<T> : BindableCollectionEventArgs2<Guid, T>
		where T : ObjectBaseGuid
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BindableCollectionEventArgsGuid2{T}"/> class.
		/// </summary>
		/// <param name="obj">The changed item.</param>
		/// <param name="action">The action, performed over the underlining object.</param>
		public BindableCollectionEventArgsGuid2(T obj, ChangeAction action) : base(obj, action)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableCollectionEventArgsGuid2{T}"/> class.
		/// </summary>
		/// <param name="changes">The changes.</param>
		public BindableCollectionEventArgsGuid2(IEnumerable<BindableCollectionEventArgs2<Guid, T>> changes) : base(changes)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:BindableCollectionEventArgs2`1" /> class.
		/// </summary>
		/// <param name="reader">The binary reader.</param>
		/// <param name="objectFactory">The object factory.</param>
		public BindableCollectionEventArgsGuid2(BinaryReader reader, IObjectFactory objectFactory) : base(reader, objectFactory)
		{
		}

		public new IEnumerable<BindableCollectionEventArgsGuid2<T>> ChangesEx
		{
			get
			{
				var ch = Changes;
				// Entries of any other type are rewrapped from their changed object and action; a
				// null Changes gives null, not an empty sequence.
				return ch == null ? null : ch.Select(c => c as BindableCollectionEventArgsGuid2<T> ?? new BindableCollectionEventArgsGuid2<T>(c.ChangedObject, c.Action));
			}
		}
	}

	/// <summary>
	/// Nested collection change event arguments.
	/// </summary>
	public class BindableCollectionEventArgs2<IDENT, T> : EventArgs, IBindableCollectionEventArgs<IDENT, T>, ISerializableObject
		where T : class, IObjectBase<IDENT>
	{
		/// <summary>
		/// The action, performed over the underlining object.
		/// </summary>
		ChangeAction m_action;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:BindableCollectionEventArgs2{IDENT, T}" /> class.
		/// </summary>
		/// <param name="obj">The changed item.</param>
		/// <param name="action">The action, performed over the underlining object.</param>
		public BindableCollectionEventArgs2(T obj, ChangeAction action)
		{
			ChangedObject = obj;
			m_action = action;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BindableCollectionEventArgs2{IDENT, T}"/> class.
		/// </summary>
		/// <param name="changes">The changes.</param>
		public BindableCollectionEventArgs2(IEnumerable<BindableCollectionEventArgs2<IDENT, T>> changes)
		{
			// Composite events hold their items in Changes and leave ChangedObject null.
			m_action = ChangeAction.Composite;
			// Copies the sequence into a list, so later changes to the source do not alter this
			// event.
			Changes = new List<IBindableCollectionEventArgs<IDENT, T>>(changes);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:BindableCollectionEventArgs2`1" /> class.
		/// </summary>
		/// <param name="reader">The binary reader.</param>
		/// <param name="objectFactory">The object factory.</param>
		public BindableCollectionEventArgs2(BinaryReader reader, IObjectFactory objectFactory)
		{
			m_action = (ChangeAction)reader.ReadInt32();

			if (reader.ReadBoolean())
			{
				var objectType = (ObjectType)reader.ReadInt32();
				// The "as T" cast leaves ChangedObject null when the factory returns another type,
				// even though the presence flag was true.
				var obj = objectFactory.CreateObject(objectType, reader) as T;
				ChangedObject = obj;
			}

			// The change list is optional at the end of the stream: a stream that ends after the
			// changed object is accepted and leaves Changes null.
			if (reader.BaseStream.Position < reader.BaseStream.Length)
			{
				if (reader.ReadBoolean())
				{
					int count = reader.ReadInt32();
					// A negative count means a corrupt stream; rejecting it stops the loop from
					// silently reading nothing.
					if (count < 0)
						throw new InvalidDataException("Invalid change count.");

					var changes = new List<IBindableCollectionEventArgs<IDENT, T>>();
					Changes = changes;

					for (int i = 0; i < count; i++)
					{
						// Each nested entry is read as action, object type, then object, matching
						// the layout Serialize writes per change; nested entries carry no changes
						// of their own.
						var action = (ChangeAction)reader.ReadInt32();
						var objectType = (ObjectType)reader.ReadInt32();
						var rest = objectFactory.CreateObject(objectType, reader) as T;
						changes.Add(new BindableCollectionEventArgs2<IDENT, T>(rest, action));
					}
				}
			}
		}

		/// <summary>
		/// Reads the form Serialize writes, creating the objects with the ObjectDeserializer.
		/// </summary>
		public void Deserialize(BinaryReader reader)
		{
			var read = new BindableCollectionEventArgs2<IDENT, T>(reader, CylaVan.Objects.Serialization.ObjectDeserializer.Instance);
			m_action = read.m_action;
			ChangedObject = read.ChangedObject;
			Changes = read.Changes;
		}

		/// <summary>
		/// Gets the changed object.
		/// </summary>
		public T ChangedObject { get; private set; }

		/// <summary>
		/// Gets the changes.
		/// </summary>
		public IEnumerable<IBindableCollectionEventArgs<IDENT, T>> Changes { get; private set; }

		/// <summary>
		/// Extracts the <see cref="T:BindableCollectionEventArgs2`2{IDENT, T}"/> from <see cref="P:Changes"/>.
		/// </summary>
		public IEnumerable<BindableCollectionEventArgs2<IDENT, T>> ChangesEx
		{
			get
			{
				var ch = Changes;
				return ch == null ? null : ch.OfType<BindableCollectionEventArgs2<IDENT, T>>();
			}
		}

		/// <summary>
		/// The action, performed over the underlining object.
		/// </summary>
		public ChangeAction Action
		{
			get { return m_action; }
		}

		/// <summary>
		/// Serializes the object to the specified binary writer.
		/// </summary>
		/// <param name="writer">The binary writer.</param>
		public virtual void Serialize(BinaryWriter writer)
		{
			// Layout: action, presence flag, optional type plus object, presence flag, optional
			// count plus (action, type, object) per change. Only one level of nesting is written.
			writer.Write((Int32)m_action);
			writer.Write(ChangedObject != null);
			if (ChangedObject != null)
			{
				writer.Write((Int32)ChangedObject.ObjectType);
				ChangedObject.Serialize(writer);
			}
			writer.Write(Changes != null);
			if (Changes != null)
			{
				// Changes is enumerated twice, once to count and once to write, so it must yield
				// the same items each time.
				writer.Write(Changes.Count());
				foreach (var c in Changes)
				{
					writer.Write((Int32)c.Action);
					// Every nested change must carry a non-null ChangedObject; a null one throws
					// here.
					writer.Write((Int32)c.ChangedObject.ObjectType);
					c.ChangedObject.Serialize(writer);
				}
			}
		}

		public byte[] Render()
		{
			using (var ms = new MemoryStream())
			{
				// The writer is not disposed; ToArray still returns all the written bytes because
				// BinaryWriter writes straight to the memory stream.
				Serialize(new BinaryWriter(ms));
				return ms.ToArray();
			}
		}

		public void Dump(StringBuilder sb)
		{
			sb.AppendLine($"Action: {m_action}");
			// When a changed object is present, nested changes are not dumped.
			if (ChangedObject != null)
			{
				sb.AppendLine($"ChangedObject: {ChangedObject.Dump()}");
			}
			else if (Changes != null)
			{
				sb.AppendLine("CHANGES");
				foreach (var c in Changes)
				{
					c.Dump(sb);
				}
			}
		}
	}
}
