/*
 * Describes which radio event a Swift profile tracks, how its value is shown (unit and view) and
 * which device IDs it applies to. These fields travel three ways: a binary stream, an XML element
 * and a database row. The database form does not store the fields as columns. It serializes the
 * profile to an XML document and stores that text as "data", so the database methods go through
 * the XML methods in both directions.
 */
using System;
using System.IO;
using System.Xml;
using System.Data.Common;
using System.Collections.Generic;

using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Helpers;
using BelneLin.ServerEvents;
using ExtensionMethods = BelneLin.Helpers.ExtensionMethods;

namespace CylaVan.Objects.Swift
{
    public class SwiftEventProfile : ObjectBase
    {
        #region Member Variables

        private RadioEvents            m_event;
        private string                 m_unitOfMeasurement = string.Empty;
        private SwiftEventParamView    m_paramView = SwiftEventParamView.Integer;
        /// <summary>
        /// The list is readonly and has no setter, so callers change the device list in place; XML
        /// deserialization clears and refills this same list.
        /// </summary>
        private readonly List<int>     m_activeDevices = new List<int>();

        #endregion

        #region Constructors

        public SwiftEventProfile()
        {
        }

		public SwiftEventProfile(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion

        #region Public Properties

        public string UnitOfMeasurement
        {
            get { return m_unitOfMeasurement; }
            set { m_unitOfMeasurement = value; }
        }

        public SwiftEventParamView ParamView
        {
            get { return m_paramView; }
            set { m_paramView = value; }
        }

        public List<int> ActiveDevices
        {
            get { return m_activeDevices; }
        }

        public RadioEvents Event
        {
            get { return m_event; }
            set { m_event = value; }
        }
        #endregion

        #region Serialization

        // Binary
        public override void Serialize(BinaryWriter writer)
        {
            // Binary layout: base fields, the unit string, the event and the param view as one
            // byte each, then the device list. Deserialize reads them in the same order. Because
            // the enum values are stored as bytes, they round-trip only when they lie in 0–255.
            using (LockManager.Lock(this))
            {
                base.Serialize(writer);

                writer.Write(m_unitOfMeasurement);
                writer.Write((byte)m_event);
                writer.Write((byte)m_paramView);
                m_activeDevices.Serialize(writer);
            }
        }
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                base.Deserialize(reader);

                m_unitOfMeasurement = reader.ReadString();
                m_event = (RadioEvents)reader.ReadByte();
                m_paramView = (SwiftEventParamView)reader.ReadByte();
                m_activeDevices.Deserialize(reader);
            }
        }

        // Xml
        public void Serialize(XmlElement node)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Event", (byte)m_event);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UnitOfMeasurement", m_unitOfMeasurement);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ParamView", (byte)m_paramView);
            XmlHelper.AppendElement(node.OwnerDocument, node, "Devices", m_activeDevices.AggregateToString(','));
        }
        public void Deserialize(XmlElement node)
        {
            // A missing Event attribute falls back to RadioEvents.EventA. A missing ParamView
            // falls back to SwiftEventParamView.Udc8Bit, which is not the Integer default a new
            // object starts with. A value that is present but not numeric makes byte.Parse throw.
            m_event = (RadioEvents)byte.Parse(XmlHelper.GetAttributeValue(node, "Event", ((byte)RadioEvents.EventA).ToString()));
            m_unitOfMeasurement = XmlHelper.GetAttributeValue(node, "UnitOfMeasurement", string.Empty);
            m_paramView = (SwiftEventParamView)byte.Parse(XmlHelper.GetAttributeValue(node, "ParamView", ((byte)SwiftEventParamView.Udc8Bit).ToString()));
            string activeDevices = XmlHelper.GetElementValue(node, "Devices");
            // Clearing first stops repeated loads from piling up devices; a Devices text of
            // "3,7,12" yields [3, 7, 12].
            m_activeDevices.Clear();
            m_activeDevices.AddRange(ExtensionMethods.ParseStringToIntList(activeDevices, ','));
        }

        // Database
        public void Serialize(TrboCommand cmd)
        {
            //serialize object to xml
            var xmlDocument = new XmlDocument();
            // The profile's attributes are written onto the element returned here, and the
            // OuterXml of the whole document becomes the @data parameter.
            XmlElement profileNode = XmlHelper.MarkingXmlDocument(xmlDocument);
            Serialize(profileNode);

            cmd.RemoveParameters();
            cmd.AddParameter("@id", ID);
            cmd.AddParameter("@name", Name);
            cmd.AddParameter("@description", Description);
            // Every profile saved this way is marked non-default and typed
            // SwiftProfileTypes.EventValue.
            cmd.AddParameter("@is_default", false);
            cmd.AddParameter("@profileType", (byte)SwiftProfileTypes.EventValue);
            cmd.AddParameter("@data", xmlDocument.OuterXml);
        }
        public void Deserialize(DbDataReader reader)
        {
            ID = Convert.ToInt32(reader["id"]);
            Name = Convert.ToString(reader["name"]);
            Description = Convert.ToString(reader["description"]);
            var xmlDocumemt = new XmlDocument();
            // Convert.ToString turns a DBNull data column into an empty string, on which LoadXml
            // throws XmlException.
            xmlDocumemt.LoadXml(Convert.ToString(reader["data"]));
            Deserialize(xmlDocumemt.DocumentElement);
        }

        #endregion

        public override ObjectType ObjectType
        {
            get { return ObjectType.SwiftEventProfile; }
        }
	}
}
