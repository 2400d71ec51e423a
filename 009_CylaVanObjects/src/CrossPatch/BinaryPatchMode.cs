/*
 * Holds an on/off flag and an ordered list of BinaryPatchFilter entries, and moves them between
 * memory and three stores: a binary stream, an XML element and a database row. The binary pair
 * writes and reads the base fields, the flag, a filter count and then each filter, in that order.
 * The database path nests the XML form. The filter list becomes an XML string for the
 * configuration column and is parsed back from it, while name, description and Active travel as
 * separate columns.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Xml;
using BelneLin.CrossPatch;
using BelneLin.Common;
using BelneLin.Database;

namespace CylaVan.Objects.CrossPatch
{
	public class BinaryPatchMode : ObjectBase
	{
		#region Properties

		private bool m_active;
		public bool Active {
			get { return m_active; }
			set { m_active = value; }
		}

		private List<BinaryPatchFilter> m_filters = new List<BinaryPatchFilter>();
		public List<BinaryPatchFilter> Filters {
			get { return m_filters; }
		}

		#endregion
		#region .ctor

		public BinaryPatchMode()
        {
            
        }

        public BinaryPatchMode(BinaryReader reader)
        {
            Deserialize(reader);
        }

        #endregion
		#region Overrides

		public override ObjectType ObjectType
        {
            get { return ObjectType.BinaryPatchMode; }
        }

	    #region Serialize & Deserialize

		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			
			writer.Write(m_active);
			// The count is narrowed to ushort, so the stream format carries at most 65535 filters;
			// Deserialize reads the same two bytes back with ReadUInt16.
			writer.Write((ushort)m_filters.Count);

			foreach(var filter in m_filters)
				filter.Serialize(writer);
		}

		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);

			m_active = reader.ReadBoolean();
			// Clearing first makes a repeated Deserialize replace the list instead of appending to
			// it; the XML reader below does the same.
			m_filters.Clear();

			int filtersCount = reader.ReadUInt16();
			for(int i = 0 ; i < filtersCount ; i++) {
				var f = new BinaryPatchFilter();
				f.Deserialize(reader);
				m_filters.Add(f);
			}
		}

		public void Serialize(XmlElement node)
		{
			XmlHelper.AppendAttribute(node.OwnerDocument, node, "Name", Name);

			var filtersNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Filters");
			foreach(var filter in m_filters) {
				var filterNode = XmlHelper.AppendElement(filtersNode.OwnerDocument, filtersNode, "Filter");
				filter.Serialize(filterNode);
			}
		}

		public void Deserialize(XmlElement node)
		{
			m_filters.Clear();

			// Only the Filters child is read, and when it is absent the mode ends up with an empty
			// filter list. The Name attribute written by Serialize is not read here; in the
			// database path Name comes from its own column.
			var filtersNode = (XmlElement)node.SelectSingleNode("Filters");
			if(filtersNode != null) {
				var filterNodes = filtersNode.SelectNodes("Filter");
				foreach(XmlElement filterNode in filterNodes) {
					var filter = new BinaryPatchFilter();
					filter.Deserialize(filterNode);
					m_filters.Add(filter);
				}
			}
		}

		#endregion

		/// <summary>
		/// Filters are stored as one XML string in the configuration column. Active is sent
		/// here as well, matching what Deserialize reads from the reader.
		/// </summary>
		public void Serialize(TrboCommand command)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = XmlHelper.MarkingXmlDocument(doc);
			this.Serialize(root);
			string configuration = doc.OuterXml;

			command.AddParameter("id", ID);
			command.AddParameter("name", Name);
			command.AddParameter("description", Description);
			command.AddParameter("configuration", configuration);
			command.AddParameter("active", Active);
		}

		public void Deserialize(DbDataReader reader)
		{
			ID = Convert.ToInt32(reader["id"]);
			Name = reader["name"].ToString();
			Description = reader["description"].ToString();

			string configuration = reader["configuration"].ToString();
			Active = Convert.ToBoolean(reader["active"]);

			XmlDocument doc = new XmlDocument();
			// LoadXml needs the configuration column to hold well-formed XML. Its root element is
			// then handed to the XML Deserialize, mirroring the root that Serialize(TrboCommand)
			// filled.
			doc.LoadXml(configuration);
			if (doc.DocumentElement != null)
				Deserialize(doc.DocumentElement);
		}

		#endregion

		public override string ToString() {
			return Name;
		}

	}
}
