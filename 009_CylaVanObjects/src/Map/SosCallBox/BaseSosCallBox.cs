/*
 * Base for messages exchanged with SOS call boxes, each identified by a box number, command type,
 * subtype and direction flag, plus a timestamp. Serialize writes the base fields, then type,
 * subtype, direction, box number and date, and subclasses append their own fields after that.
 * Create reads ahead to those header values to pick the concrete class, then rewinds so that
 * class's constructor reads the whole record. Update reuses the same serialize-and-read round trip
 * to copy state between two objects of the same kind.
 */
using BelneLin.Common;
using GALVETIX.Time;
using System;
using System.IO;

namespace CylaVan.Objects.Map.SosCallBox
{
    public abstract class BaseSosCallBox : ObjectBase, ISerializableObject
    {
        /// <summary>
        /// Stays at MinValue until parsing, a constructor or deserialization sets it.
        /// </summary>
        protected DateTimeEx m_date = DateTimeEx.MinValue;

        public BaseSosCallBox(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public BaseSosCallBox(string boxNumber)
        {
            BoxNumber = boxNumber;
        }

        public abstract string CommandType { get; }
        public abstract string CommandSubType { get; }
        public abstract bool IsOutgoing { get; }

        public string BoxNumber { get; private set; }
        public DateTimeEx Date => m_date;

        public virtual void Update(BaseSosCallBox source)
        {
            // Copying only works between identical command kinds, because subclass fields follow
            // the base fields in the stream; any other pairing throws InvalidCastException.
            if (this.CommandType != source.CommandType || this.CommandSubType != source.CommandSubType)
            {
                throw new InvalidCastException();
            }

            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms))
                {
                    // Serializing the source and reading it back into this instance overwrites
                    // every serialized field, subclass fields included. The object itself is kept,
                    // so any list that holds it sees the new values.
                    source.Serialize(writer);
                    writer.Flush();
                    // Rewind so Deserialize starts at the first byte written.
                    ms.Seek(0, SeekOrigin.Begin);

                    using (var reader = new BinaryReader(ms))
                    {
                        this.Deserialize(reader);
                    }
                }
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(this.CommandType);
            writer.Write(this.CommandSubType);
            writer.Write(this.IsOutgoing);
            writer.Write(this.BoxNumber);
            DateTimeExExtensions.Write(writer, m_date);
        }
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // Type, subtype and direction are fixed by the concrete class, so the stored copies
            // are only read past to keep the stream aligned.
            reader.ReadString();
            reader.ReadString();
            reader.ReadBoolean();
            this.BoxNumber = reader.ReadString();
            m_date = reader.ReadDateTimeEx(false);
        }

        public static BaseSosCallBox Create(BinaryReader reader)
        {
            // Remembers the start so the chosen constructor can reread the record from its
            // beginning.
            var pos = reader.BaseStream.Position;

            // Skips the Int32 and two strings that come before the command type in the stream.
            reader.ReadInt32();
            reader.ReadString();
            reader.ReadString();
            string type = reader.ReadString();
            string subtype = reader.ReadString();
            bool isOutgoing = reader.ReadBoolean();
            reader.BaseStream.Position = pos;

            BaseSosCallBox cmd = null;

            // An unmatched type, or an INFO subtype not listed, leaves cmd null, while an unknown
            // CONF subtype throws NotSupportedException. ALRM with RSET, and SOS with the outgoing
            // flag set, pick the outgoing classes.
            switch (type)
            {
                case "INFO":
                    switch (subtype)
                    {
                        case "MN": cmd = new InfoMn(reader); break;
                        case "PW": cmd = new InfoPw(reader); break;
                        case "ST": cmd = new InfoSt(reader); break;
                        case "SY": cmd = new InfoSy(reader); break;
                        case "USLI": cmd = new InfoUsli(reader); break;
                        case "USLO": cmd = new InfoUslo(reader); break;
                        case "RQST": cmd = new InfoRequest(reader); break;
                    }
                    break;
                case "ALRM":
                    cmd = subtype == "RSET" ? new ResetAlarm(reader) : new AlarmIncoming(reader) as BaseSosCallBox;
                    break;
                case "SOS":
                    cmd = isOutgoing ? new SosServed(reader) : new SosIncoming(reader) as BaseSosCallBox;
                    break;
                case "ERROR": cmd = new ErrorIncoming(reader); break;
                case "CONF":
                    switch (subtype)
                    {
                        case "RTC": cmd = new ConfRtc(reader); break;
                        case "INFO": cmd = new ConfInfo(reader); break;
                        case "SMSI": cmd = new ConfSmsi(reader); break;
                        case "CALL": cmd = new ConfCall(reader); break;
                        case "SMSO": cmd = new ConfSmso(reader); break;
                        case "USER": cmd = new ConfUser(reader); break;
                        case "MNT": cmd = new ConfMnt(reader); break;
                        default:
                            throw new NotSupportedException($"This combination of type and subtype doesn't supported: {type}, {subtype}");
                    }
                    break;
            }

            return cmd;
        }
        public override bool Equals(object obj)
        {
            if (!(obj is BaseSosCallBox))
                return false;

            var cmd = obj as BaseSosCallBox;
            // Identity ignores ID and date, so two messages of the same kind from one box are
            // equal even when their contents differ.
            return this.BoxNumber == cmd.BoxNumber
               && this.CommandType == cmd.CommandType
               && this.CommandSubType == cmd.CommandSubType
               && this.IsOutgoing == cmd.IsOutgoing;
        }
        public override int GetHashCode()
        {
            // Hashing on the box number alone stays consistent with Equals, which requires equal
            // box numbers.
            if (this.BoxNumber == null)
                return base.GetHashCode();
            return this.BoxNumber.GetHashCode();
        }
    }
}
