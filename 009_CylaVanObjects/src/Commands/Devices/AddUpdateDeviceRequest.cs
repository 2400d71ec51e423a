/*
 * Request to add or update a device, optionally with a replacement list of logical group ids. Only
 * the constructor that takes a list sets the changed flag. The flag is written after the device
 * and decides whether a count and the ids follow, so the reader knows whether a list is present.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CylaVan.Objects.Devices;
using BelneLin.Helpers;
using BelneLin.Network;

namespace CylaVan.Objects.Commands.Devices
{
	/// <summary>Сообщение на добавление/изменение конфигурации.</summary>
    public class AddUpdateDeviceRequest : RequestBase
	{
		#region Private fields

		/// <summary>Устройство.</summary>
		private Device m_device;
		/// <summary>
		/// Has no setter, so it becomes true only through the constructor that takes a list.
		/// </summary>
		private Boolean m_isLogicalGroupsChanged;

		#endregion

		#region Public fields

		public override CommandEnum Command { get { return CommandEnum.AddUpdateDevice; } }
		#endregion
		/// <summary>
		/// Starts as an empty list so Deserialize can add to it even when the default constructor
		/// was used.
		/// </summary>
		private List<Int32> m_logicalGroups = new List<Int32>();

		#region Constructor

		public AddUpdateDeviceRequest() { }

		public AddUpdateDeviceRequest(Device device)
		{
			m_device = device;
		}

		public AddUpdateDeviceRequest(Device device, List<Int32> logicalGroups)
		{
			m_device = device;
			m_isLogicalGroupsChanged = true;
			m_logicalGroups = logicalGroups;
		}

		#endregion

		#region Public properties

		public Device Device
		{
			get { return m_device; }
			set { m_device = value; }
		}

		public Boolean IsLogicalGroupsChanged
		{
			get { return m_isLogicalGroupsChanged; }
		}

		public List<int> LogicalGroupsId
		{
			get { return m_logicalGroups; }
		}

		#endregion

		#region Public methods

		public override void Serialize(BinaryWriter writer)
		{
			// m_device must be set before serializing, since the default constructor leaves it
			// null.
			m_device.Serialize(writer);

			// For groups [3, 7] the stream after the device reads true, 2, 3, 7. With the flag
			// false nothing more is written.
			writer.Write(m_isLogicalGroupsChanged);
			if (m_isLogicalGroupsChanged)
			{
				writer.Write(m_logicalGroups.Count);
				foreach (Int32 id in m_logicalGroups)
				{
					writer.Write(id);
				}
			}
		}

		public override void Deserialize(BinaryReader reader)
		{
			m_device = new Device(reader);

			m_isLogicalGroupsChanged = reader.ReadBoolean();
			if (m_isLogicalGroupsChanged)
			{
				Int32 count = reader.ReadInt32();
				for (Int32 i = 0; i < count; i++)
				{
					// Ids are added to the list that already exists, so it holds whatever it
					// contained before deserializing plus the ids read.
					m_logicalGroups.Add(reader.ReadInt32());
				}
			}
		}

		#endregion
    }
}
