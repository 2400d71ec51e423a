/*
 * Abstract base for profiles that can be flagged as the default, with XML serialization left to
 * subclasses.
 */
using System;
using GALVETIX.Lock;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Logger;
using System.Xml;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Profiles
{
	public abstract class BaseDefaultProfile : ObjectBase, ISerializableXml
	{
		#region Fields

		string m_name = String.Empty;

		#endregion

		#region Constructors

		protected BaseDefaultProfile() { }

		#endregion

		#region Public properties

		public override string Name
		{
			get
			{
				// While IsDefault is set the getter ignores the stored name and returns the
				// localized default label in parentheses; the setter still stores the value, so it
				// shows again once IsDefault is cleared.
				if (IsDefault)
					return "(" + Resources.Text_Default + ")";
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

	    public bool IsDefault { get; set; }
		#endregion

		#region ISerializableXml Members

		public abstract void Deserialize(XmlElement rootNode);
		public abstract void Serialize(XmlElement rootNode);

		#endregion
	}
}
