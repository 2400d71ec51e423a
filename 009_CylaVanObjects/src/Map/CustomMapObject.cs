/*
 * CustomMapObject carries a GUID and up to four optional bitmaps, and it can be saved and loaded
 * two ways. One is a binary stream: the base fields, then 16 GUID bytes, then a version byte and
 * the image blocks. The other is a database row, where id, name and guid are separate columns and
 * the version-plus-images block is stored as one byte array in "data". Both paths share
 * serializeParams and deserializeParams, so the blob layout must stay the same for both.
 * CustomMapObjectCollection loads rows from a stored procedure and finds items by GUID.
 */
using GALVETIX.Lock;
using System;
using System.Text;
using BelneLin.Common;
using BelneLin.Database;
using System.IO;
using System.Data.Common;
using System.Data;
using System.Drawing;

namespace CylaVan.Objects.Map
{
	public class CustomMapObject : ObjectBase
	{
		#region Base methods
		public CustomMapObject()
		{
			// Only this constructor creates a new GUID; the other two take it from the data they
			// read.
			m_guid = Guid.NewGuid();
		}

		public CustomMapObject(BinaryReader reader)
		{
			Deserialize(reader);
		}

		public CustomMapObject(DbDataReader reader)
		{
			Deserialize(reader);
		}

		#endregion

		#region Object data accessors

		/// <summary>
		/// Always encodes as PNG, whatever format the image was loaded from, so a loaded JPEG is
		/// stored as PNG bytes.
		/// </summary>
		private byte[] imageToByteArray(Image img)
		{
			using (MemoryStream imageStream = new MemoryStream()) {
				img.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
				return imageStream.ToArray();
			}
		}

		/// <summary>
		/// Copying into a new Bitmap lets the stream and decoded image be disposed here, since a
		/// GDI+ image read directly from a stream needs that stream to stay open.
		/// </summary>
		private Bitmap byteArrayToImage(byte[] byteArrayIn)
		{
			using (MemoryStream imageStream = new MemoryStream(byteArrayIn))
			using (Image image = Bitmap.FromStream(imageStream)) {
				return new Bitmap(image);
			}
		}

		#endregion

		#region Serialization

		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			writer.Write(m_guid.ToByteArray());
			serializeParams(writer);
		}

		private void serializeParams(BinaryWriter writer)
		{
			writer.Write(C_VERSION);

			serializeImages(writer);
		}

		/// <summary>
		/// Each image is written as a bool presence flag, followed by an Int32 length and the PNG
		/// bytes when present. The order is 16, 24, 32, 48 and must match deserializeImages. For
		/// example, with only Image32 set, the output is false, false, true, length, bytes, false.
		/// </summary>
		private void serializeImages(BinaryWriter writer)
		{
			#region Image 16x16
			writer.Write(m_image16 != null);
			if (m_image16 != null) {
				byte[] serializedImage16 = imageToByteArray(m_image16);
				writer.Write(serializedImage16.Length);
				writer.Write(serializedImage16);
			}
			#endregion
			#region Image 24x24
			writer.Write(m_image24 != null);
			if (m_image24 != null) {
				byte[] serializedImage24 = imageToByteArray(m_image24);
				writer.Write(serializedImage24.Length);
				writer.Write(serializedImage24);
			}
			#endregion
			#region Image 32x32
			writer.Write(m_image32 != null);
			if (m_image32 != null) {
				byte[] serializedImage32 = imageToByteArray(m_image32);
				writer.Write(serializedImage32.Length);
				writer.Write(serializedImage32);
			}
			#endregion
			#region Image 48x48
			writer.Write(m_image48 != null);
			if (m_image48 != null) {
				byte[] serializedImage48 = imageToByteArray(m_image48);
				writer.Write(serializedImage48.Length);
				writer.Write(serializedImage48);
			}
			#endregion
		}

		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			// Reads exactly the 16 bytes that Guid.ToByteArray wrote in Serialize.
			m_guid = new Guid(reader.ReadBytes(16));

			deserializeParams(reader);
		}

		private void deserializeParams(BinaryReader reader)
		{
			// ReSharper disable UnusedVariable
			byte version = reader.ReadByte();
			// ReSharper restore UnusedVariable

			deserializeImages(reader);
		}

		/// <summary>
		/// A false flag leaves that field untouched, so deserializing into an object that already
		/// has images keeps the old bitmap for any size that is absent.
		/// </summary>
		private void deserializeImages(BinaryReader reader)
		{
			#region Image 16x16
			if (reader.ReadBoolean()) {
				int serializedImage16Length = reader.ReadInt32();
				byte[] serializedImage16 = reader.ReadBytes(serializedImage16Length);
				m_image16 = byteArrayToImage( serializedImage16 );
			}
			#endregion
			#region Image 24x24
			if (reader.ReadBoolean()) {
				int serializedImage24Length = reader.ReadInt32();
				byte[] serializedImage24 = reader.ReadBytes(serializedImage24Length);
				m_image24 = byteArrayToImage( serializedImage24 );
			}
			#endregion
			#region Image 32x32
			if (reader.ReadBoolean()) {
				int serializedImage32Length = reader.ReadInt32();
				byte[] serializedImage32 = reader.ReadBytes(serializedImage32Length);
				m_image32 = byteArrayToImage( serializedImage32 );
			}
			#endregion
			#region Image 48x48
			if (reader.ReadBoolean()) {
				int serializedImage48Length = reader.ReadInt32();
				byte[] serializedImage48 = reader.ReadBytes(serializedImage48Length);
				m_image48 = byteArrayToImage( serializedImage48 );
			}
			#endregion
		}

		/// <summary>
		/// Parameters are cleared first so a reused command carries no stale values. Only the
		/// version and images go into "data", because id, name and guid have their own columns.
		/// </summary>
		public void Serialize( TrboCommand cmd )
		{
			using (var l = LockManager.Lock(this))
			{
				cmd.RemoveParameters();
				cmd.AddParameter("id", ID);
				cmd.AddParameter("name", Name);
				cmd.AddParameter("guid", m_guid);
				using (MemoryStream ms = new MemoryStream())
				{
					using (BinaryWriter writer = new BinaryWriter(ms))
					{
						serializeParams(writer);
						cmd.AddParameter("data", ms.ToArray());
					}
				}
			}
		}

		/// <summary>
		/// When "data" is NULL the method returns after setting id, name and guid, and every image
		/// keeps its current value.
		/// </summary>
		public void Deserialize( DbDataReader reader )
		{
			using (var l = LockManager.Lock(this))
			{
				ID = reader.GetInt32(reader.GetOrdinal("id"));
				Name = reader.GetString(reader.GetOrdinal("name"));
				m_guid = reader.GetGuid(reader.GetOrdinal("guid"));

				int ordinal = reader.GetOrdinal("data");
				if (reader.IsDBNull(ordinal))
					return;
				using (BinaryReader reader2 = new BinaryReader(new MemoryStream((Byte[])reader[ordinal])))
				{
					deserializeParams(reader2);
				}
			}
		}

		#endregion

		#region Object methods

		#region ObjectBase members

		public override ObjectType ObjectType { get { return ObjectType.CustomMapObject; } }

		#endregion

		#endregion

		#region Properties

		public Guid Guid { get { return m_guid; } set { m_guid = value; } }

		public Bitmap Image16 { get { return m_image16; } set { m_image16 = value; } }
		public Bitmap Image24 { get { return m_image24; } set { m_image24 = value; } }
		public Bitmap Image32 { get { return m_image32; } set { m_image32 = value; } }
		public Bitmap Image48 { get { return m_image48; } set { m_image48 = value; } }

		#endregion

		#region Private members

		/// <summary>
		/// Written as the first byte of the parameter blob, before the image flags.
		/// </summary>
		private const byte C_VERSION = 1;

		private Bitmap m_image16 = null;
		private Bitmap m_image24 = null;
		private Bitmap m_image32 = null;
		private Bitmap m_image48 = null;

		private Guid m_guid = Guid.Empty;

		#endregion
	}

	public class CustomMapObjectCollection : ObjectCollectionBase<CustomMapObject>
	{
		/// <summary>
		/// The finally block ends both bracketing calls in reverse order and closes the reader,
		/// even if building or adding a row throws.
		/// </summary>
		public void LoadCustomMapObjects(TrboCommand cmd)
		{
			cmd.CommandText = "sp_GetCustomMapObjects";
			BeginWrite();
			BeginMuchChanges();
			try {
				DbDataReader reader = cmd.ExecuteReader();
				while (reader.Read()) {
					CustomMapObject customMapObject = new CustomMapObject(reader);
					Add(customMapObject);
				}
			} finally {
				EndMuchChanges();
				EndWrite();
				cmd.CloseReader();
			}

		}
		/// <summary>
		/// Linear scan that returns the first object with a matching GUID, or null if none matches.
		/// </summary>
		public CustomMapObject GetCustomMapObjectByGuid(Guid guid)
		{
			for (int i = 0; i < this.Count; i++) {
				if (this[i].Guid.Equals(guid))
					return this[i];
			}
			return null;
		}
	}
}
