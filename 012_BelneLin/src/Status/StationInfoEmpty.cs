/*
 * Extends the common station settings with a data-services flag and a list of audio paths, and
 * writes and reads them as XML after the base class's attributes. Serialize emits a version
 * attribute, the flag and one AudioPath child element for each list entry. Deserialize reads the
 * flag and rebuilds the list from those children. The list object is exposed directly, so callers
 * add and remove paths in place. Used ports are reported as an empty sequence.
 */
using BelneLin.Common;
using BelneLin.Status.AudioPath;
using System.Collections.Generic;
using System.Xml;

namespace BelneLin.Status
{
    public class StationInfoEmpty : StationInfoCommon
    {
        /// <summary>
        /// Written out as the ConfigVersion attribute by Serialize.
        /// </summary>
        private static int C_VERSION = 1;

        private bool m_useDataServices;
        /// <summary>
        /// Created once and never reassigned, and the getter returns this same instance, so
        /// Deserialize's Clear and Add change any list reference a caller already holds.
        /// </summary>
        private List<AudioPathInfo> m_audioPaths = new List<AudioPathInfo>();

        public StationInfoEmpty()
        {
        }

        public bool UseDataServices
        {
            get { return m_useDataServices; }
            set { m_useDataServices = value; }
        }

        public List<AudioPathInfo> AudioPaths
        {
            get { return m_audioPaths; }
        }

        public override void Serialize(XmlElement node)
        {
            // Base attributes are written first, and the attributes below are appended to the same
            // node after them.
            base.Serialize(node);

            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseDataServices", m_useDataServices);

            XmlElement audioPathsElement = XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");

            foreach (AudioPathInfo pathInfo in m_audioPaths)
            {
                XmlElement pathElement = XmlHelper.AppendElement(audioPathsElement.OwnerDocument, audioPathsElement, "AudioPath");
                XmlHelper.AppendAttribute(pathElement.OwnerDocument, pathElement, "PathId", pathInfo.Id);
                XmlHelper.AppendAttribute(pathElement.OwnerDocument, pathElement, "Used", pathInfo.Used);
                // The path type is stored as its integer value, and Deserialize casts it back from
                // int the same way.
                XmlHelper.AppendAttribute(pathElement.OwnerDocument, pathElement, "AudioPathType", (int)pathInfo.PathType);
                XmlHelper.AppendAttribute(pathElement.OwnerDocument, pathElement, "AudioPathSource", pathInfo.SourceId);
                XmlHelper.AppendAttribute(pathElement.OwnerDocument, pathElement, "AudioPathTarget", pathInfo.TargetId);
            }
        }

        public override void Deserialize(XmlElement node)
        {
            base.Deserialize(node);

            XmlHelper.TryGetAttributeInt(node, "ConfigVersion", 0);
            
            m_useDataServices = XmlHelper.TryGetAttributeBoolean(node, "UseDataServices", m_useDataServices);
            
            XmlElement audioPathsElement = node.SelectSingleNode("AudioPaths") as XmlElement;
            // A missing AudioPaths element leaves the current list as it is, while an empty
            // element clears it.
            if (audioPathsElement != null)
            {
                m_audioPaths.Clear();
                
                foreach (XmlElement pathElement in audioPathsElement.SelectNodes("AudioPath"))
                {
                    AudioPathInfo pathInfo = new AudioPathInfo();
                    // Each third argument is the string form of the new AudioPathInfo's own value,
                    // passed as the fallback for a missing attribute. A present but malformed
                    // value makes Parse throw, which leaves the list holding only the paths read
                    // before it.
                    pathInfo.Id = System.Guid.Parse(XmlHelper.GetAttributeValue(pathElement, "PathId", pathInfo.Id.ToString()));
                    pathInfo.Used = bool.Parse(XmlHelper.GetAttributeValue(pathElement, "Used", pathInfo.Used.ToString()));
                    pathInfo.PathType = (AudioPathType)int.Parse(XmlHelper.GetAttributeValue(pathElement, "AudioPathType", ((int)pathInfo.PathType).ToString()));
                    pathInfo.SourceId = uint.Parse(XmlHelper.GetAttributeValue(pathElement, "AudioPathSource", pathInfo.SourceId.ToString()));
                    pathInfo.TargetId = uint.Parse(XmlHelper.GetAttributeValue(pathElement, "AudioPathTarget", pathInfo.TargetId.ToString()));
                    m_audioPaths.Add(pathInfo);
                }
            }
        }

        /// <summary>
        /// The iterator ends at once, so every caller gets an empty sequence.
        /// </summary>
        public IEnumerable<UsedPortInfo> GetUsedPorts()
        {
            yield break;
        }
    }
}
