/*
 * Holds a lone-worker action: an integer LoneWorker value, a list of integers in Radios and a
 * Sender flag. The fields are written after a one-byte version and read back in the same order, so
 * the two methods must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelneLin.Helpers;

namespace CylaVan.Objects.Policy.EventManager.EventActions
{
    public class EventActionStartLoneWorker : EventAction
    {
        public EventActionStartLoneWorker()
        {

        }

        public EventActionStartLoneWorker(BinaryReader reader)
        {
            Deserialize(reader);
        }

        const Byte C_VERSION = 0x01;

        /// <summary>
        /// Starts empty so that serialize can write it even when no values were added.
        /// </summary>
        public List<int> Radios { get; set; } = new List<int>( 0);
        public override ActionType EventType => ActionType.LoneWorker;
        public int LoneWorker { get; set; }
        public bool Sender { get; set; }

        protected override void serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(LoneWorker);
            Radios.Serialize(writer);
            writer.Write(Sender);
        }

        protected override void deserialize(BinaryReader reader)
        {
            // Reads the version byte and discards it, which moves the reader to the LoneWorker
            // field.
            reader.ReadByte();
            LoneWorker = reader.ReadInt32();
            Radios.Deserialize( reader );
            Sender = reader.ReadBoolean();
        }
    }
}
