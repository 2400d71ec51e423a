/*
 * Holds a message template as an in-memory byte buffer that begins with a 21-byte header: an Int32
 * version, a 16-byte GUID and one filling-flag byte. The buffer moves between raw streams, a
 * binary wire format and database rows. Update and the row reader parse that header through
 * GetTemplateHeaderInfo and let it override any version, GUID or flag supplied separately, while
 * the other constructors take those values as given. A preview image travels alongside the bytes,
 * encoded as BMP. MessageTemplateCollection fills itself from a stored procedure and keeps only
 * templates whose version exceeds 3.
 */
using BelneLin.Common;
using BelneLin.Reporting;
using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using GALVETIX.Lock;
using BelneLin.Database;

namespace CylaVan.Objects.Messages
{
    public class MessageTemplate : ObjectBase
    {
        /// <summary>
        /// Stays 1 when the object is built by the parameterless constructor or the
        /// name-GUID-flag-stream constructor, since neither reads a version.
        /// </summary>
        public int Version { get; private set; } = 1;

        private Guid m_templateGuid = Guid.Empty;

        public Guid TemplateGuid
        {
            get { return m_templateGuid; }
            set { m_templateGuid = value; }
        }

        /// <summary>
        /// Holds the template bytes, including the header when they came through Update or a row.
        /// It starts empty, so WriteToStream and Serialize produce an empty payload before any data
        /// is loaded.
        /// </summary>
        private MemoryStream m_stream = new MemoryStream();

        public MemoryStream TemplateStream
        {
            get { return m_stream; }
            set { m_stream = value; }
        }

        public MessageTemplate()
        {

        }

        /// <summary>
        /// Takes the version, GUID and flag as given, without checking them against the header
        /// inside data. The buffer wraps the caller's array rather than a fresh copy.
        /// </summary>
        public MessageTemplate(string name, int version, Guid guid, bool isFilling, byte[] data)
        {
            this.Name = name;
            this.Version = version;
            m_templateGuid = guid;
            m_fillingTemplate = isFilling;
            m_stream = new MemoryStream(data);
        }

        public MessageTemplate(string name, Guid guid, bool fillingTemplate, Stream stream)
        {
            this.Name = name;
            m_templateGuid = guid;
            m_fillingTemplate = fillingTemplate;
            // Sizes the buffer by the stream's full Length but reads from its current position.
            // Version is left at 1 because no header is parsed here.
            var tempBuff = new byte[stream.Length];
            stream.Read(tempBuff, 0, tempBuff.Length);
            m_stream = new MemoryStream(tempBuff);
        }

        public MessageTemplate(string name, Stream stream)
        {
            // Update parses the header and copies the bytes, so Version, GUID and the filling flag
            // all come from the stream itself rather than from arguments.
            this.Update(stream);
            this.Name = name;
        }

        public MessageTemplate(BinaryReader reader)
            : base()
        {
            this.Deserialize(reader);
        }

        public MessageTemplate(DbDataReader reader)
            : base()
        {
            this.Deserialize(reader);
        }

        private bool m_fillingTemplate = false;

        public bool FillingTemplate
        {
            get { return m_fillingTemplate; }
        }

        private Image m_previewImage = null;

        public Image PreviewImage
        {
            get { return m_previewImage; }
            set { m_previewImage = value; }
        }

        public void Update(Stream stream)
        {
            var reader = new BinaryReader(stream);
            Guid guid;

            // Reading the header seeks the underlying stream to 0, so the stream must be seekable.
            // The flag is written straight into the field through the out argument.
            this.Version = GetTemplateHeaderInfo(reader, out guid, out m_fillingTemplate);

            m_templateGuid = guid;
            // Rewinds to the start before copying, so the full-length buffer holds the whole
            // stream whatever the caller's position was.
            stream.Position = 0;
            var tempBuff = new byte[stream.Length];
            stream.Read(tempBuff, 0, tempBuff.Length);
            m_stream = new MemoryStream(tempBuff);
        }

        public void WriteToStream(Stream stream)
        {
            // Writes every byte of the buffer regardless of its current Position, because ToArray
            // ignores Position.
            stream.Write(m_stream.ToArray(), 0, (Int32)m_stream.Length);
        }

        /// <summary>
        /// Returns the version and outputs the GUID and flag from the first 21 bytes. A flag byte
        /// of exactly 1 means true and any other value means false. The seek to the beginning makes
        /// the result independent of where the reader was left.
        /// </summary>
        public int GetTemplateHeaderInfo(BinaryReader reader, out Guid guid, out bool isFillingTemplate)
        {
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            var version = reader.ReadInt32();
            guid = new Guid(reader.ReadBytes(16));
            isFillingTemplate = reader.ReadByte() == 1;
            return version;
        }

        /// <summary>
        /// The field order here must match Deserialize exactly: base fields, version, 16 GUID
        /// bytes, the flag, an Int32 byte count and the bytes, then an image-present bool. When
        /// that bool is true, an Int64 length and the BMP bytes follow.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(this.Version);
            writer.Write(m_templateGuid.ToByteArray());
            writer.Write(m_fillingTemplate);
            var tempBuff = m_stream.ToArray();
            writer.Write(tempBuff.Length);
            writer.Write(tempBuff);

            writer.Write(m_previewImage != null);
            if (m_previewImage != null)
            {
                using (var tempStream = new MemoryStream())
                {
                    m_previewImage.Save(tempStream, ImageFormat.Bmp);
                    // Stream.Length is Int64, so this writes eight bytes, which Deserialize reads
                    // back with ReadInt64.
                    writer.Write(tempStream.Length);
                    writer.Write(tempStream.ToArray());
                }                
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            this.Version = reader.ReadInt32();
            m_templateGuid = new Guid(reader.ReadBytes(16));
            m_fillingTemplate = reader.ReadBoolean();
            int count = reader.ReadInt32();
            var tempBuff = reader.ReadBytes(count);
            m_stream = new MemoryStream(tempBuff);
            if (reader.ReadBoolean())
            {
                var length = reader.ReadInt64();
                var tempStream = new MemoryStream(reader.ReadBytes((int)length));
                // Disposes any image already held before replacing it. When the presence flag is
                // false, the existing image is kept untouched.
                if (m_previewImage != null)
                {
                    m_previewImage.Dispose();
                }
                m_previewImage = Image.FromStream(tempStream);
            }
        }

        /// <summary>
        /// Fills a database command with this template's columns under the object's lock. Existing
        /// parameters are removed first so the same command can be reused for each template. A
        /// missing preview goes in as DBNull typed as Image.
        /// </summary>
        public void Serialize(TrboCommand cmd)
        {
            using (var l = LockManager.Lock(this))
            {
                cmd.RemoveParameters();

                cmd.AddParameter("id", this.ID);
                cmd.AddParameter("name", this.Name);
                cmd.AddParameter("version", this.Version);
                cmd.AddParameter("isFilling", m_fillingTemplate);
                cmd.AddParameter("guid", m_templateGuid);

                var tempBuff = m_stream.ToArray();
                cmd.AddParameter("data", tempBuff);
                if (m_previewImage != null)
                {
                    using (var tempStream = new MemoryStream())
                    {
                        m_previewImage.Save(tempStream, ImageFormat.Bmp);
                        cmd.AddParameter("image", SqlDbType.Image, tempStream.ToArray());
                    }
                }
                else
                {
                    cmd.AddParameter("image", SqlDbType.Image, DBNull.Value);
                }
            }
        }

        /// <summary>
        /// Reads one row under the object's lock. When the data column holds bytes, the header
        /// inside them is parsed and overrides the version, GUID and flag just read from their own
        /// columns. For a null data column the column values stand and the buffer is left as it
        /// was.
        /// </summary>
        public void Deserialize(DbDataReader reader)
        {
            using (var l = LockManager.Lock(this))
            {
                this.ID = reader.GetInt32(reader.GetOrdinal("id"));
                this.Name = reader.GetString(reader.GetOrdinal("name"));
                this.Version = reader.GetInt32(reader.GetOrdinal("version"));
                m_fillingTemplate = reader.GetBoolean(reader.GetOrdinal("isFilling"));
                m_templateGuid = reader.GetGuid(reader.GetOrdinal("guid"));
                var i = reader.GetOrdinal("data");
                if (!reader.IsDBNull(i))
                {
                    var d = (Byte[])reader[i];
                    m_stream = new MemoryStream(d);
                    var br = new BinaryReader(m_stream);
                    this.Version = GetTemplateHeaderInfo(br, out m_templateGuid, out m_fillingTemplate);
                }

                i = reader.GetOrdinal("image");
                if (!reader.IsDBNull(i))
                {
                    var stream = new MemoryStream((Byte[])reader[i]);
                    m_previewImage = Image.FromStream(stream);
                }
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.MessageTemplate; }
        }

    }

    public class MessageTemplateCollection : ObjectCollectionBase<MessageTemplate>
    {
        public MessageTemplateCollection()
        {
        }

        /// <summary>
        /// Replaces the collection's contents with the rows returned by the stored procedure. Each
        /// BeginMuchChanges and BeginWrite call is paired with its End call in a finally block, so
        /// change batching and the write lock end even when the query throws.
        /// </summary>
        public void LoadTemplates(TrboCommand cmd)
        {
            BeginMuchChanges();
            try
            {
                this.Clear();
                BeginWrite();
                BeginMuchChanges();
                try
                {
                    cmd.CommandText = "sp_GetMessageTemplates";
                    var reader = cmd.ExecuteReader();
                    try
                    {
                        while (reader.Read())
                        {
                            var template = new MessageTemplate(reader);
                            // Filter to show templates with version over 3. 
                            if (template.Version > 3)
                            {
                                Add(template);
                            }
                        }
                    }
                    finally
                    {
                        // Runs in finally so the reader is closed even when reading a row fails,
                        // before the write lock ends.
                        cmd.CloseReader();
                    }
                }
                finally
                {
                    EndMuchChanges();
                    EndWrite();
                }
            }
            finally
            {
                EndMuchChanges();
            }
        }
    }
}
