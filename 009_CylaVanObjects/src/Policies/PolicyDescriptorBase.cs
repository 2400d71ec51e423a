using System;
using System.ComponentModel;
using System.IO;

using CylaVan.Objects.Notification;
using GALVETIX.Lock;
using BelneLin.Common;

namespace CylaVan.Objects.Policies
{
	/// <summary>Represents a basic wrapper for policy settings.</summary>
	public abstract class PolicyDescriptorBase : ObjectBase
	{
		#region Serialization
		/// <summary>Serializable object class version.</summary>
		private const byte C_VERSION = 1;

		private bool m_active;

		private PolicyCondition m_startCondition;
		private PolicyNotification m_startNotification;

		private PolicyCondition m_stopCondition;
		private PolicyNotification m_stopNotification;

		/// <summary>Constructs PolicyDescriptorBase instance.</summary>
		public PolicyDescriptorBase()
		{
			this.ID = 0;
			this.Name = string.Empty;

			m_startCondition = new PolicyCondition();
			m_startNotification = new PolicyNotification();

			m_stopCondition = new PolicyCondition();
			m_stopNotification = new PolicyNotification();
		}

		/// <summary>Constructs PolicyDescriptorBase instance from binary stream.</summary>
		/// <param name="reader">Binary stream.</param>
		public PolicyDescriptorBase(BinaryReader reader)
		{
			Deserialize(reader);
		}

		/// <summary>Stores an instance into binary stream.</summary>
		/// <param name="writer">Binary stream.</param>
		public override void Serialize(BinaryWriter writer)
		{
			// The lock keeps the conditions, notifications and subclass parameters from changing
			// while they are written, so the record stays consistent.
			using (LockManager.Lock(this))
			{
				// The type byte comes first so a reader can pick the concrete descriptor class
				// before it constructs one. Deserialize skips it for that reason.
				writer.Write((byte)this.PolicyType);
				writer.Write(C_VERSION);

				writer.Write(this.ID);
				writer.Write(this.Name);
				writer.Write(m_active);

				m_startCondition.Serialize(writer);
				m_startNotification.Serialize(writer);

				m_stopCondition.Serialize(writer);
				m_stopNotification.Serialize(writer);

				serializeParameters(writer);
			}
		}

		/// <summary>Restores an instance from binary stream.</summary>
		/// <param name="reader">Binary stream.</param>
		public override void Deserialize(BinaryReader reader)
		{
			using (LockManager.Lock(this))
			{
				// Both bytes are consumed only to keep the stream aligned. The base version is not
				// checked, so changing this layout needs a new version gate.
				reader.ReadByte();	// this.PolicyType
				reader.ReadByte();	// C_VERSION

				this.ID = reader.ReadInt32();
				this.Name = reader.ReadString();
				m_active = reader.ReadBoolean();

				// New instances replace the previous ones, so references obtained earlier from
				// StartCondition and the other properties no longer belong to this policy.
				m_startCondition = new PolicyCondition(reader);
				m_startNotification = new PolicyNotification(reader);

				m_stopCondition = new PolicyCondition(reader);
				m_stopNotification = new PolicyNotification(reader);

				// Subclass data follows the base fields and must be read in the same order
				// serializeParameters writes it.
				deserializeParameters(reader);
			}
		}
		#endregion

		#region ObjectBase overrided
		/// <summary>Gets data object type.</summary>
		public override ObjectType ObjectType
		{
			get { return ObjectType.Policy; }
		}
		#endregion

		#region Virtual and abstract
		/// <summary>Creates corresponding policy information object.</summary>
		/// <returns>PolicyInfoBase instance.</returns>
		public abstract PolicyInfoBase CreatePolicyInfo();

		/// <summary>Gets a policy type.</summary>
		public abstract PolicyTypes PolicyType { get; }

		/// <summary>Gets whether policy object is dedicated to system.</summary>
		public abstract bool IsSystem { get; }

		/// <summary>Gets whether you can create one or more instances.</summary>
		public virtual bool AllowMultiple
		{
			get { return true; }
		}

		/// <summary>Gets whether this is static policy.</summary>
		public abstract bool IsStatic { get; }

		/// <summary>Gets always started flag.</summary>
		public abstract bool AlwaysStarted { get; }
		#endregion

		#region Properties

		/// <summary>Get or sets active state.</summary>
		[NotifyParentProperty(true)]
		public bool Active
		{
			get { return m_active; }
			set { m_active = value; }
		}

		/// <summary>Gets a policy start condition.</summary>
		[TypeConverter(typeof(PolicyConditionConverter))]
		public PolicyCondition StartCondition
		{
			get { return m_startCondition; }
		}

		/// <summary>Gets a policy start notification.</summary>
		[TypeConverter(typeof(PolicyNotificationConverter))]
		public PolicyNotification StartNotification
		{
			get { return m_startNotification; }
		}

		/// <summary>Gets a policy stop condition.</summary>
		[TypeConverter(typeof(PolicyConditionConverter))]
		public PolicyCondition StopCondition
		{
			get { return m_stopCondition; }
		}

		/// <summary>Gets a policy stop notification.</summary>
		[TypeConverter(typeof(PolicyNotificationConverter))]
		public PolicyNotification StopNotification
		{
			get { return m_stopNotification; }
		}
		#endregion

		/// <summary>Creates the textual representation of policy.</summary>
		/// <returns>String instance.</returns>
		public override string ToString()
		{
			return Name;
		}

	}
}
