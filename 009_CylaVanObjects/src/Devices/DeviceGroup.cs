/*
 * Holds a device group with its radio identifiers, quick calls, call tone and call flags. It
 * writes and reads the group over a binary stream and to and from database rows. The binary
 * Serialize and Deserialize must handle fields in exactly the same order, including the presence
 * flags that guard optional data. All four of these methods run under LockManager's lock on the
 * instance. Setting ID or Name through the properties drops the cached Contact, so the next read
 * rebuilds it from the new values.
 */
using GALVETIX.Audio;
using CylaVan.Objects.Converters;
using CylaVan.Objects.ImportExport.Attributes;
using CylaVan.Objects.Properties;
using CylaVan.Objects.Voice;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Objects;
using System;
using System.Data;
using System.Data.Common;
using System.IO;

namespace CylaVan.Objects.Devices
{
	[TransferableClass(typeof(Resources), nameof(Resources.DeviceGroups), ObjectType.DeviceGroup)]
	public class DeviceGroup : ObjectBase
	{
		/// <summary>
		/// Cached contact for this group; null means it must be rebuilt on the next read of
		/// Contact.
		/// </summary>
		private ContactInfo m_contact;

		public string CallToneFile { get; set; } = string.Empty;
		public string DynamicAlias { get; set; } = string.Empty;

		public DeviceGroup()
		{
		}

		public DeviceGroup(int id)
		{
			ID = id;
		}

		public DeviceGroup(BinaryReader reader)
		{
			Deserialize(reader);
		}

		public DeviceGroup(DbDataReader reader)
		{
			Deserialize(reader);
		}

		public override int ID
		{
			get => base.ID;
			set
			{
				// The cache is cleared only on a real change, so assigning the same ID again keeps
				// the existing contact.
				if (base.ID != value)
				{
					base.ID = value;
					m_contact = null;
				}
			}
		}

		/// <summary>
		/// Gets radio alias
		/// </summary>
		[ImportExport.Attributes.StringImportExport("Radio Name", 200, AllowEmpty = false, RequiredProperty = true, Unique = false)]
		[System.ComponentModel.TypeConverter]
		public override string Name
		{
			get => base.Name;
			set
			{
				if (base.Name != value)
				{
					base.Name = value;
					m_contact = null;
				}
			}
		}

		/// <summary>
		/// Built on first read from the current ID and Name, then reused until one of them changes.
		/// </summary>
		public ContactInfo Contact => m_contact ?? (m_contact = new ContactInfo(ContactTypes.DeviceGroup, ID, Name));

		/// <summary>
		/// Gets Description of the group.
		/// </summary>
		[StringImportExport("Description", 200)]
		public override string Description
		{
			get => base.Description;
			set => base.Description = value;
		}

		/// <summary>
		/// Gets radio ID
		/// </summary>
		[ImportExport.Attributes.Int32ImportExport("Radio ID", 0xFFFFFE, MinValue = 1, RequiredProperty = true, Unique = true)]
		[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.Int32Converter))]
		public int RadioID { get; set; }

		/// <summary>
		/// Gets MDC ID
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.Int32Converter))]
		public int MdcID { get; set; }

		/// <summary>
		/// Gets Select 5
		/// </summary>
		[ImportExport.Attributes.Int32ImportExport("Select-5", int.MaxValue)]
		[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.Int32Converter))]
		public int Select5 { get; set; }

		[ToneInfoImportExport("QuickCall1")]
		public ToneInfo QuickCall1 { get; set; }

		[ToneInfoImportExport("QuickCall2")]
		public ToneInfo QuickCall2 { get; set; }

		/// <summary>
		/// Data of the call tone
		/// </summary>
		public AudioDataInfo CallTone { get; set; }

		/// <summary>
		/// Gets or set attribute specifying that call tone data need serialization
		/// </summary>
		public bool CallToneSerialize { get; set; }

		/// <summary>
		/// Flags which used for setting initiate call attributes
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(InitTransmitFlagsConverter))]
		[EnumImportExport("InitCallFlags", typeof(EnumTransform<InitTransmitFlags>))]
		public InitTransmitFlags InitCallFlags { get; set; }

		/// <summary>
		/// Serialize object to BinaryWriter
		/// </summary>
		/// <param name="writer"></param>
		public override void Serialize(BinaryWriter writer)
		{
			using (LockManager.Lock(this))
			{
				base.Serialize(writer);

				writer.Write(RadioID);
				// Only the low 16 bits are written, and Deserialize reads them back unsigned, so
				// an MdcID of 70000 comes back as 4464 and -1 comes back as 65535.
				writer.Write((UInt16)MdcID);
				writer.Write(Select5);
				writer.Write(CallToneFile);
				// When the file name is blank, neither the flag nor any tone data is written;
				// Deserialize repeats this check to know whether to read them.
				if (!string.IsNullOrWhiteSpace(CallToneFile))
				{
					// The flag is written as true only when tone data follows it, so Deserialize
					// reads tone data only when it is present.
					writer.Write(CallToneSerialize && CallTone != null);
					if (CallToneSerialize && CallTone != null)
					{
						CallTone.Serialize(writer);
					}
				}

				// Each quick call is preceded by a presence flag, so Deserialize knows whether
				// tone data follows.
				if (QuickCall1 == null)
				{
					writer.Write(false);
				}
				else
				{
					writer.Write(true);
					QuickCall1.Serialize(writer);
				}

				if (QuickCall2 == null)
				{
					writer.Write(false);
				}
				else
				{
					writer.Write(true);
					QuickCall2.Serialize(writer);
				}

				// The flags are cut to their low 16 bits, then widened to a 32-bit int on the
				// wire.
				writer.Write((int)(UInt16)InitCallFlags);
				writer.Write(DynamicAlias);
			}
		}

		/// <summary>
		/// Deserialize object from BinaryReader
		/// </summary>
		/// <param name="reader"></param>
		public override void Deserialize(BinaryReader reader)
		{
			using (LockManager.Lock(this))
			{
				base.Deserialize(reader);

				RadioID = reader.ReadInt32();
				MdcID = reader.ReadUInt16();
				Select5 = reader.ReadInt32();
				// Must be read before the tone block, because whether it is blank decides whether
				// that block exists.
				CallToneFile = reader.ReadString();
				if (!string.IsNullOrWhiteSpace(CallToneFile))
				{
					CallToneSerialize = reader.ReadBoolean();
					if (CallToneSerialize)
					{
						CallTone = new AudioDataInfo(reader);
						// Reset after reading, so a group that was just received will not send its
						// tone data again unless the flag is set anew.
						CallToneSerialize = false;
					}
				}
				else
				{
					// No tone data is on the wire in this case, so any tone held before is
					// dropped.
					CallToneSerialize = false;
					CallTone = null;
				}

				if (reader.ReadBoolean())
				{
					// An existing ToneInfo is reused and overwritten instead of being replaced.
					if (QuickCall1 == null) QuickCall1 = new ToneInfo();
					QuickCall1.Deserialize(reader);
				}
				else
				{
					QuickCall1 = null;
				}
				if (reader.ReadBoolean())
				{
					if (QuickCall2 == null) QuickCall2 = new ToneInfo();
					QuickCall2.Deserialize(reader);
				}
				else
				{
					QuickCall2 = null;
				}

				// Undoes the 16-bit cut made by Serialize before casting back to the flags type.
				InitCallFlags = (InitTransmitFlags)(UInt16)reader.ReadInt32();
				DynamicAlias = reader.ReadString();
			}
		}

		/// <summary>
		/// Serialize object to database
		/// </summary>
		/// <param name="cmd"></param>
		public void Serialize(TrboCommand cmd)
		{
			using (LockManager.Lock(this))
			{
				// Clears parameters left from an earlier call, so the same command can be reused
				// for another group.
				cmd.RemoveParameters();

				cmd.AddParameter("id", ID);
				cmd.AddParameter("radio_id", RadioID);
				cmd.AddParameter("mdc_id", MdcID);
				cmd.AddParameter("select5_id", Select5);
				cmd.AddParameter("name", Name);
				cmd.AddParameter("description", Description);
				cmd.AddParameter("calltone_file", CallToneFile);
				cmd.AddParameter("call_flags", (int)(UInt16)InitCallFlags);
				if (QuickCall1 == null)
				{
					// A missing quick call is stored as database NULL, which
					// Deserialize(DbDataReader) turns back into null.
					cmd.AddParameter("quickcall1", SqlDbType.VarBinary, DBNull.Value);
				}
				else
				{
					using (var memoryStream = new MemoryStream())
					{
						// The writer is disposed before ToArray so its output is flushed; a
						// MemoryStream still returns its bytes after it is closed.
						using (var writer = new BinaryWriter(memoryStream))
						{
							QuickCall1.Serialize(writer);
						}

						// The column holds the same bytes that ToneInfo.Serialize produces, and
						// the database reader decodes them with ToneInfo.Deserialize.
						cmd.AddParameter("quickcall1", SqlDbType.VarBinary, memoryStream.ToArray());
					}
				}

				if (QuickCall2 == null)
				{
					cmd.AddParameter("quickcall2", SqlDbType.VarBinary, DBNull.Value);
				}
				else
				{
					using (var memoryStream = new MemoryStream())
					{
						using (var writer = new BinaryWriter(memoryStream))
						{
							QuickCall2.Serialize(writer);
						}

						cmd.AddParameter("quickcall2", SqlDbType.VarBinary, memoryStream.ToArray());
					}
				}
			}
		}

		/// <summary>
		/// Deserialize object from database
		/// </summary>
		/// <param name="reader"></param>
		public void Deserialize(DbDataReader reader)
		{
			using (LockManager.Lock(this))
			{
				// These assignments go through base, which skips the overrides that clear the
				// contact cache, so m_contact is cleared here.
				m_contact = null;
				base.ID = reader.GetInt32(reader.GetOrdinal("id"));
				RadioID = reader.GetInt32(reader.GetOrdinal("radio_id"));
				MdcID = reader.GetInt32(reader.GetOrdinal("mdc_id"));
				Select5 = reader.GetInt32(reader.GetOrdinal("select5_id"));
				base.Name = reader.GetString(reader.GetOrdinal("name"));
				base.Description = reader.GetString(reader.GetOrdinal("description"));
				// CallTone, CallToneSerialize and DynamicAlias have no column here and keep the
				// values the object already had.
				CallToneFile = reader.GetString(reader.GetOrdinal("calltone_file"));
				// Read through the indexer and Convert.ToInt32, so the column does not have to be
				// an Int32; the value is then cut to 16 bits, as in the binary form.
				InitCallFlags = (InitTransmitFlags)(UInt16)Convert.ToInt32(reader["call_flags"]);

				if (reader.IsDBNull(reader.GetOrdinal("quickcall1")))
				{
					QuickCall1 = null;
				}
				else
				{
					using (var memoryStream = new MemoryStream((Byte[])reader["quickcall1"]))
					using (var br = new BinaryReader(memoryStream))
					{
						// Unlike the binary path, this path always creates a fresh ToneInfo for a
						// stored quick call.
						QuickCall1 = new ToneInfo();
						QuickCall1.Deserialize(br);
					}
				}

				if (reader.IsDBNull(reader.GetOrdinal("quickcall2")))
				{
					QuickCall2 = null;
				}
				else
				{
					using (var memoryStream = new MemoryStream((Byte[])reader["quickcall2"]))
					using (var br = new BinaryReader(memoryStream))
					{
						QuickCall2 = new ToneInfo();
						QuickCall2.Deserialize(br);
					}
				}
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.DeviceGroup; }
		}
	}
}
