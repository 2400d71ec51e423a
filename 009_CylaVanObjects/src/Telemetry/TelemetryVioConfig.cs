/*
 * Holds the input and output telemetry items of one VIO channel, identified by a number, and
 * copies them to and from a binary stream or an XML element. Every load path (copy, binary and
 * XML) clears the two lists and refills them with newly constructed TelemetryVioInfo objects, so
 * an instance can be reloaded in place. The binary and XML forms both write the id, then the
 * inputs, then the outputs, and read them back in that order.
 */
using System;
using System.Collections.Generic;
using BelneLin.Common;

namespace CylaVan.Objects.Telemetry
{
    public class TelemetryVioConfig : ISerializableObject
    {
        int m_vioId;
        /// <summary>
        /// Created with the object and never replaced, so Update and both Deserialize overloads can
        /// Clear them, and lists obtained through Input or Output stay attached after a reload.
        /// </summary>
        List<TelemetryVioInfo> m_input = new List<TelemetryVioInfo>();
        List<TelemetryVioInfo> m_output = new List<TelemetryVioInfo>();

        #region Constructors, clone

        public TelemetryVioConfig(int vioId)
        {
            m_vioId = vioId;
        }

        /// <summary>
        /// Each item is rebuilt with new TelemetryVioInfo(info) into separate lists, so adding to
        /// or removing from one config's lists leaves the other's untouched.
        /// </summary>
        public TelemetryVioConfig(TelemetryVioConfig source)
        {
            Update(source);
        }

        public TelemetryVioConfig(System.IO.BinaryReader reader)
        {
            Deserialize(reader);
        }

        public TelemetryVioConfig(System.Xml.XmlElement node)
        {
            Deserialize(node);
        }

        public void Update(TelemetryVioConfig source)
        {
            m_vioId = source.m_vioId;

            m_input.Clear();
            foreach (TelemetryVioInfo info in source.m_input)
                m_input.Add(new TelemetryVioInfo(info));

            m_output.Clear();
            foreach (TelemetryVioInfo info in source.m_output)
                m_output.Add(new TelemetryVioInfo(info));
        }

        #endregion

        #region Properties

        public int VioId
        {
            get { return m_vioId; }
        }

        public string VioName
        {
            get { return GetVioName(m_vioId); }
        }

        /// <summary>
        /// Returns the live list, so callers change this config directly by editing it.
        /// </summary>
        public List<TelemetryVioInfo> Input
        {
            get { return m_input; }
        }

        public List<TelemetryVioInfo> Output
        {
            get { return m_output; }
        }

        #endregion

        #region Serialization / deserializaton

        #region Serialization via Binary

        /// <summary>
        /// The id and both counts are cast to byte, so only values from 0 to 255 survive a round
        /// trip; larger values keep just their low eight bits.
        /// </summary>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            writer.Write((byte)m_vioId);
            writer.Write((byte)m_input.Count);
            foreach (TelemetryVioInfo info in m_input)
                info.Serialize(writer);
            writer.Write((byte)m_output.Count);
            foreach (TelemetryVioInfo info in m_output)
                info.Serialize(writer);
        }

        /// <summary>
        /// Must read in exactly the order Serialize writes: the id, the input count and items, then
        /// the output count and items.
        /// </summary>
        public void Deserialize(System.IO.BinaryReader reader)
        {
            m_vioId = reader.ReadByte();

            m_input.Clear();
            int count = reader.ReadByte();
            for (int x = 0; x < count; x++)
                m_input.Add(new TelemetryVioInfo(reader));

            m_output.Clear();
            count = reader.ReadByte();
            for (int x = 0; x < count; x++)
                m_output.Add(new TelemetryVioInfo(reader));
        }

        #endregion

        #region Serialization via XML

        /// <summary>
        /// Writes the id as the VIO attribute and always adds both Input and Output children, even
        /// when empty, with one Item element per info.
        /// </summary>
        public void Serialize(System.Xml.XmlElement node)
        {
            node.SetAttribute("VIO", m_vioId.ToString());

            System.Xml.XmlElement inputNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Input");
            foreach (TelemetryVioInfo info in m_input)
            {
                System.Xml.XmlElement itemNode = XmlHelper.AppendElement(node.OwnerDocument, inputNode, "Item");
                info.Serialize(itemNode);
            }

            System.Xml.XmlElement outputNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Output");
            foreach (TelemetryVioInfo info in m_output)
            {
                System.Xml.XmlElement itemNode = XmlHelper.AppendElement(node.OwnerDocument, outputNode, "Item");
                info.Serialize(itemNode);
            }
        }

        public void Deserialize(System.Xml.XmlElement node)
        {
            // int.Parse throws if the attribute is not a number.
            m_vioId = int.Parse(node.GetAttribute("VIO"));
            // A node with neither an Input nor an Output child is read as a single info stored on
            // the node itself, which is kept as an input only when its Severity is not Unknown,
            // and outputs stay empty.
            if (node.SelectSingleNode("Input") == null && node.SelectSingleNode("Output") == null)
            {
                m_input.Clear();
                m_output.Clear();

                TelemetryVioInfo info = new TelemetryVioInfo(node);
                if (info.Severity != SeverityLevel.Unknown)
                    m_input.Add(info);
            }
            else
            {
                m_input.Clear();
                System.Xml.XmlElement inputNode = node.SelectSingleNode("Input") as System.Xml.XmlElement;
                // A missing Input or Output child just leaves that list empty.
                if (inputNode != null)
                    foreach (System.Xml.XmlElement itemNode in inputNode.SelectNodes("Item"))
                        m_input.Add(new TelemetryVioInfo(itemNode));

                m_output.Clear();
                System.Xml.XmlElement outputNode = node.SelectSingleNode("Output") as System.Xml.XmlElement;
                if (outputNode != null)
                    foreach (System.Xml.XmlElement itemNode in outputNode.SelectNodes("Item"))
                        m_output.Add(new TelemetryVioInfo(itemNode));
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// For example, id 7 gives "VIO 7".
        /// </summary>
        public static string GetVioName(int vioId)
        {
            return String.Format("VIO {0}", vioId);
        }
    }
}
