/*
 * Response holding a list of transmit descriptions, written as an int count followed by each
 * TransmitInfoBase's own serialized form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BelneLin.Network;
using CylaVan.Objects.Voice;

namespace CylaVan.Objects.Commands.Voice
{
    /// <summary>
    /// Response from service with list of active transmits.
    /// </summary>
    public class ActualTransmitInfoResponse : ResponseBase
    {
        /// <summary>
        /// Starts empty rather than null, so a fresh response writes a zero count. Transmits must
        /// not be set to null before serializing.
        /// </summary>
        private List<TransmitInfoBase> m_transmits = new List<TransmitInfoBase>();

        /// <summary>
        /// Transmits.
        /// </summary>
        public List<TransmitInfoBase> Transmits { get{return m_transmits;} set{m_transmits = value;}}

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_transmits.Count);
            foreach (TransmitInfoBase transmit in m_transmits)
            {
                transmit.Serialize(writer);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // A negative count is rejected. Otherwise a new list replaces the old one, and each
            // entry is read through the TransmitInfoBase(BinaryReader) constructor, so every entry
            // is of the base type.
            int count = reader.ReadInt32();
            if (count < 0)
            {
                throw new InvalidDataException("Invalid transmits count.");
            }
            m_transmits = new List<TransmitInfoBase>();
            for (int i = 0; i < count; i++)
            {
                m_transmits.Add(new TransmitInfoBase(reader));
            }
        }
    }
}
