/*
 * Holds the analog side of a repeater station: its radio mode settings and its volume. These are
 * read from and written to XML and merged from another instance at runtime. Of the radio settings,
 * only TransmitStartAlways goes into the XML. AllowImpoliteAccess is set to true in the
 * constructor and again each time a RadioConfig element is loaded.
 */
using BelneLin.Common;
namespace BelneLin.Status
{
	public class StationInfoMototrboSelexAnalog : StationInfoCommon
	{
		static private int C_VERSION = 1;

		private RadioModeConfig	m_radioConfig = new RadioModeConfig();
		private VolumeInfo		m_volume = new VolumeInfo();

		public StationInfoMototrboSelexAnalog()
		{
			// AllowImpoliteAccess is not part of the XML, so Deserialize sets it again after
			// reading RadioConfig.
			RadioConfig.AllowImpoliteAccess = true;
		}

		public RadioModeConfig RadioConfig
		{
			get { return m_radioConfig; }
		}

		public VolumeInfo Volume
		{
			get { return m_volume; }
		}

		public override void Serialize(System.Xml.XmlElement node)
		{
			base.Serialize(node);

			XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);

			//
			// Radio Config
			//
			System.Xml.XmlElement radioConfigNode = XmlHelper.AppendElement(node.OwnerDocument, node, "RadioConfig");
			XmlHelper.AppendElement(node.OwnerDocument, radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
			System.Xml.XmlElement volumeNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Volume");
			m_volume.Serialize(volumeNode);
		}

		public override void Deserialize(System.Xml.XmlElement node)
		{
			base.Deserialize(node);

			int cVer = int.Parse(XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));

			//
			// Radio Config
			//
			System.Xml.XmlElement radioConfigNode = (System.Xml.XmlElement)node.SelectSingleNode("RadioConfig");
			// A missing RadioConfig element leaves TransmitStartAlways as it was, and inside it
			// the present value is the default when the child element is absent.
			if (radioConfigNode != null)
			{
				m_radioConfig.TransmitStartAlways = XmlHelper.TryGetBoolean(radioConfigNode, "TransmitStartAlways", m_radioConfig.TransmitStartAlways);
				m_radioConfig.AllowImpoliteAccess = true;
			}

			//
			// Volume
			//
			System.Xml.XmlElement volumeNode = node.SelectSingleNode("Volume") as System.Xml.XmlElement;
			if (volumeNode != null)
				m_volume.Deserialize(volumeNode);
		}

		/// <summary>
		/// Объединение с другой модификацией. Определяет все ли изменения есть в заданном
		/// объекте. При необходимости затирает данные в current.
		/// </summary>
		protected internal override void MergeRuntime(StationInfoCommon source)
		{
			base.MergeRuntime(source);

			StationInfoMototrboSelexAnalog source2 = source as StationInfoMototrboSelexAnalog;
			if (source2 == null)
				return;

			// After the base merge, volume is taken over through Update and the radio settings
			// through their own MergeRuntime. A source of another type stops after the base part.
			m_volume.Update(source2.Volume);
			m_radioConfig.MergeRuntime(source2.m_radioConfig);
		}
	}
}
