/*
 * Describes one mobile client key: an id, a type, a caption, a parameter and, for types that are
 * not fixed, a severity and a custom event id. IsFixedKey decides which fields take part in
 * serialization. Fixed types carry only Id, Type, Caption and Parameter, while the others also
 * carry Severity and CustomEvent. The check depends on Type, so the binary and XML readers must
 * obtain Type before the optional fields. Update and the copy constructor copy all six fields, and
 * Equals compares all six.
 */
namespace CylaVan.Objects.Profiles.MobileClientProfiles {
    using System.IO;
    using System.Xml;
    using BelneLin.Common;

    /// <summary>
    /// Mobile client key description
    /// </summary>
    public class MobileKeyInfo : System.IEquatable<MobileKeyInfo> {
        /// <summary>
        /// Get/set caption
        /// </summary>
        public string Caption { get; set; } = string.Empty;

        /// <summary>
        /// Get/set parameter
        /// </summary>
        public string Parameter { get; set; } = string.Empty;

        /// <summary>
        /// Get/set severity (custom event only)
        /// </summary>
        public SeverityLevel Severity { get; set; } = SeverityLevel.Common;

        public MobileKeyInfo() {
        }

        /// <summary>
        /// Copy conatructor
        /// </summary>
        /// <param name="source">Source</param>
        public MobileKeyInfo(MobileKeyInfo source) {
            // source must not be null; all six settable properties are copied.
            Update(source);
        }

        /// <summary>
        /// Get/set id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Get/set type
        /// </summary>
        public MobileKeyTypes Type { get; set; }

        /// <summary>
        /// Get/set event identifier (custom event only)
        /// </summary>
        public int CustomEvent { get; set; }

        /// <summary>
        /// Is fixed key
        /// </summary>
        public bool IsFixedKey {
            get {
                // Five types count as fixed. Any other value, including values not named here, is
                // treated as non-fixed and gets the extra fields.
                switch (this.Type) {
                    case MobileKeyTypes.Icsc:
                    case MobileKeyTypes.Sds:
                    case MobileKeyTypes.Ssms:
                    case MobileKeyTypes.Pswd:
                    case MobileKeyTypes.Text:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Comparer
        /// </summary>
        /// <param name="other">Other</param>
        /// <returns>Comparer result</returns>
        public bool Equals(MobileKeyInfo other) {
            // Compares all six properties, including Severity and CustomEvent for fixed keys,
            // where those are not serialized; other must not be null.
            return
                this.Id == other.Id &&
                this.Type == other.Type &&
                this.Caption == other.Caption &&
                this.Parameter == other.Parameter &&
                this.Severity == other.Severity &&
                this.CustomEvent == other.CustomEvent;
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="source">Source</param>
        public void Update(MobileKeyInfo source) {
            this.Id = source.Id;
            this.Type = source.Type;
            this.Caption = source.Caption;
            this.Parameter = source.Parameter;
            this.Severity = source.Severity;
            this.CustomEvent = source.CustomEvent;
        }

        #region Serialization interface

        /// <summary>
        /// Serialize to binary
        /// </summary>
        /// <param name="writer">Writer</param>
        internal void Serialize(BinaryWriter writer) {
            // Layout: four-byte Id, one-byte Type and two length-prefixed strings, then for
            // non-fixed keys a one-byte Severity and a four-byte CustomEvent. A Text key therefore
            // writes 5 bytes plus the two strings, and a non-fixed key adds 5 more.
            writer.Write(this.Id);
            writer.Write((byte)this.Type);
            // Null strings are written as empty, so they come back as empty strings.
            writer.Write(this.Caption ?? string.Empty);
            writer.Write(this.Parameter ?? string.Empty);
            if (!this.IsFixedKey) {
                writer.Write((byte)this.Severity);
                writer.Write(this.CustomEvent);
            }
        }

        /// <summary>
        /// De-serialize from binary
        /// </summary>
        /// <param name="reader">Reader</param>
        internal void Deserialize(BinaryReader reader) {
            this.Id = reader.ReadInt32();
            // Type has to be set here, before the IsFixedKey check below, which needs it to know
            // whether the trailing fields exist.
            this.Type = (MobileKeyTypes)reader.ReadByte();
            this.Caption = reader.ReadString();
            this.Parameter = reader.ReadString();
            // For fixed keys, Severity and CustomEvent keep whatever values the object already
            // had.
            if (!this.IsFixedKey) {
                this.Severity = (SeverityLevel)reader.ReadByte();
                this.CustomEvent = reader.ReadInt32();
            }
        }

        /// <summary>
        /// Serialize to XML
        /// </summary>
        /// <param name="node">Element node</param>
        internal void Serialize(XmlElement node) {
            // Id is stored under the attribute name KeyId; Type and Severity are stored as
            // integers.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "KeyId", this.Id);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Type", (int)this.Type);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Caption", this.Caption);
            // Parameter is omitted when it is null, empty or whitespace; the reader then resets it
            // to empty.
            if (!string.IsNullOrWhiteSpace(this.Parameter)) {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Parameter", this.Parameter);
            }
            if (!this.IsFixedKey) {
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "Severity", (int)this.Severity);
                XmlHelper.AppendAttribute(node.OwnerDocument, node, "CustomEvent", this.CustomEvent);
            }
        }

        /// <summary>
        /// De-serialize from XML
        /// </summary>
        /// <param name="node">Element node</param>
        internal void Deserialize(XmlElement node) {
            this.Id = node.TryGetAttributeInt("KeyId", this.Id);
            this.Type = (MobileKeyTypes)node.TryGetAttributeInt("Type", (int)this.Type);
            this.Caption = node.GetAttributeValue("Caption", this.Caption);
            // A missing Parameter becomes empty instead of keeping the current value, which
            // matches its omission in Serialize; the other attributes fall back to their current
            // values.
            this.Parameter = node.GetAttributeValue("Parameter", string.Empty);
            if (!this.IsFixedKey) {
                this.Severity = (SeverityLevel)node.TryGetAttributeInt("Severity", (int)this.Severity);
                this.CustomEvent = node.TryGetAttributeInt("CustomEvent", this.CustomEvent);
            }
        }

        #endregion
    }
}
