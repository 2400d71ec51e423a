/*
 * A public announcement command aimed at a target and tracked through its repeats until it
 * finishes, with a success flag and error text. Setting the target, message index or repeat count
 * raises PropertyChanged, and since Deserialize assigns through those setters, reading from a
 * stream raises them too. The binary form carries the task id, settings and outcome, but not
 * ParentTaskId, LastUpdateTime or IsExtern, which keep their local values on the reading side.
 */
using System;
using System.ComponentModel;
using System.IO;
using GALVETIX.Lock;
using BelneLin.Common;
using GALVETIX.Time;

namespace CylaVan.Objects.PublicAnnouncement
{
    public class PublicAnnouncementCommand : ObjectBase, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Shared by every instance in the process; successive GetId calls hand out 1, 2, 3 and so
        /// on.
        /// </summary>
        private static int s_idCounter = 1;

        private int m_targetId;

        #endregion

        #region Props

        /// <summary>
        /// Each new instance gets a fresh task id; Deserialize overwrites it with the id read from
        /// the stream, so the copy carries the sender's id.
        /// </summary>
        public Guid TaskId { get; set; } = Guid.NewGuid();

        public string Error { get; set; } = string.Empty;

        public Guid ParentTaskId { get; set; } = Guid.Empty;

        #endregion

        #region Constructor

        public PublicAnnouncementCommand()
        {

        }

        public PublicAnnouncementCommand(BinaryReader reader) : this()
        {
            Deserialize(reader);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Target unit or device id.
        /// </summary>
        public int TargetId
        {
            get => m_targetId;
            set
            {
                m_targetId = value;
                OnPropertyChanged(nameof(TargetId));
            }
        }

        private short m_messageIndex = 8002;

        /// <summary>
        /// Message index.
        /// </summary>
        public short MessageIndex
        {
            get => m_messageIndex;
            set
            {
                m_messageIndex = value;
                OnPropertyChanged(nameof(MessageIndex));
            }
        }

        private short m_repeatsCount = -1;

        /// <summary>
        /// Repeats count (-1 means infinite).
        /// </summary>
        public short RepeatsCount
        {
            get => m_repeatsCount;
            set
            {
                m_repeatsCount = value;
                OnPropertyChanged(nameof(RepeatsCount));
            }
        }

        /// <summary>
        /// Remaining repeats count (-1 means infinite).
        /// </summary>
        public short RemainingCount { get; set; }

        /// <summary>
        /// Is operation complete.
        /// </summary>
        public bool IsFinished { get; set; }

        /// <summary>
        /// Is operation finished with success.
        /// </summary>
        public bool IsSuccess { get; set; }

        public static int GetId()
        {
            // Post-increment: the caller gets the current value and the counter moves on, so the
            // first call returns 1 and leaves it at 2.
            return s_idCounter++;
        }

        /// <summary>
        /// Last update time (last time when repeats decremented).
        /// </summary>
        public DateTimeEx LastUpdateTime { get; set; }

        /// <summary>
        /// Indicates is the command was created in this client or received from other.
        /// </summary>
        public bool IsExtern { get; set; }

        #endregion

        #region Serialization

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);
                // The Guid goes out as its 16 raw bytes, matching the ReadBytes(16) in
                // Deserialize.
                writer.Write(TaskId.ToByteArray());
                writer.Write(m_targetId);
                writer.Write(m_messageIndex);
                // Both repeat counts are 16-bit values, so Deserialize must read them with
                // ReadInt16.
                writer.Write(m_repeatsCount);
                writer.Write(RemainingCount);
                writer.Write(IsFinished);
                writer.Write(IsSuccess);
                // BinaryWriter.Write(string) throws on null, so Error must hold a string here; it
                // starts as empty.
                writer.Write(Error);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);
                // Reads fields in exactly the order Serialize writes them; any added field needs
                // matching changes in both methods.
                TaskId = new Guid(reader.ReadBytes(16));
                TargetId = reader.ReadInt32();
                MessageIndex = reader.ReadInt16();
                RepeatsCount = reader.ReadInt16();
                RemainingCount = reader.ReadInt16();
                IsFinished = reader.ReadBoolean();
                IsSuccess = reader.ReadBoolean();
                Error = reader.ReadString();
            }
        }

        public override ObjectType ObjectType => ObjectType.PublicAnnouncementCommand;

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
