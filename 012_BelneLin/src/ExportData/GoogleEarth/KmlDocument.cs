using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace BelneLin.ExportData.GoogleEarth
{
    /// <summary>
    /// Represents Kml document
    /// </summary>
    public class KmlDocument
    {
        /// <summary>
        /// Both nodes come from the template in Initialize and are replaced each time it runs.
        /// </summary>
        private XmlNode    m_documentNode;
        private XmlNode    m_rootNode;
        /// <summary>
        /// Placemark most recently added; AddPoint and AddStyle write into it.
        /// </summary>
        private XmlElement m_placemarkNode;

        /// <summary>
        /// Gets document node.
        /// </summary>
        public XmlDocument Document { get; private set; }

        /// <summary>
        /// Gets or sets full filename of Kml document.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets culture which is used to format values in Kml document.
        /// </summary>
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets or sets range which is used in LockAt element
        /// </summary>
        public int Range { get; set; }

        /// <summary>
        /// Gets or sets href of Icon in IconStyle.
        /// </summary>
        public string IconHref { get; set; }

        /// <summary>
        /// Initializes new instance of the <see cref="KmlDocument"/> class.
        /// </summary>
        public KmlDocument()
        {
            // Invariant culture with a forced "." separator keeps coordinates machine-readable on
            // any locale.
            Culture = new CultureInfo(CultureInfo.InvariantCulture.LCID);
            Culture.NumberFormat.NumberDecimalSeparator = ".";
            
            // Default LookAt range for every placemark.
            Range = 300;
            Initialize();
        }

        /// <summary>
        /// Initializes Kml document.
        /// </summary>
        public void Initialize()
        {
            // Loading the template again discards every placemark added so far, which is how Clear
            // works.
            Document = new XmlDocument();
            Document.LoadXml(FileTemplates.Template);
            var xmlns = new XmlNamespaceManager(Document.NameTable);
            xmlns.AddNamespace("ns", "http://earth.google.com/kml/2.2");
            m_documentNode = Document.SelectSingleNode("//ns:Document", xmlns);
            // New placemarks go under the Folder named "Base" in the template. A template without
            // that folder leaves this null, and AddPlacemark then fails.
            m_rootNode = m_documentNode.SelectSingleNode("//descendant::ns:Folder[ns:name='Base']", xmlns);
        }
        
        /// <summary>
        /// Saves document to file special file <see cref="FileName"/>.
        /// </summary>
        public void Save()
        {
            // With no file name, saving does nothing and throws nothing.
            if (!string.IsNullOrEmpty(FileName))
            {
                Document.Save(FileName);
            }
        }
               
        /// <summary>
        /// Clears document.
        /// </summary>
        public void Clear()
        {
            Initialize();
        }

        /// <summary>
        /// Adds new Preacemark element to NC node.
        /// </summary>
        /// <param name="name">Name of placemark.</param>
        /// <param name="longitude">Longitude value.</param>
        /// <param name="latitude">Latitude value.</param>
        /// <param name="radioID">Radio ID.</param>
        /// <param name="speed">Speed.</param>
        /// <param name="updatedOn">UpdatedOn value.</param>
        /// <param name="description">Description.</param>

        public void AddPlacemark(string name, double longitude, double latitude, string radioID, string speed, string updatedOn, string description)
        {
            m_placemarkNode = this.AppendElement(m_rootNode, "Placemark");
            this.AppendElement(m_placemarkNode, "name", name);

            XmlElement lookAtNode = this.AppendElement((XmlNode)m_placemarkNode, "LookAt");
            this.AppendElement(lookAtNode, "longitude", longitude.ToString(Culture));
            this.AppendElement(lookAtNode, "latitude", latitude.ToString(Culture));
            // Altitude, tilt and heading are fixed, so every view looks straight down.
            this.AppendElement(lookAtNode, "altitude", "3000");
            // Range is formatted with the current culture, unlike the coordinates.
            this.AppendElement(lookAtNode, "range", this.Range.ToString());
            this.AppendElement(lookAtNode, "tilt", "0");
            this.AppendElement(lookAtNode, "heading", "0");


            // Point and Style must follow the Placemark creation above because both attach to
            // m_placemarkNode.
            this.AddPoint(longitude, latitude);
            // description must not be null, since Trim is called on it.
            this.AddStyle(name, radioID, speed, updatedOn, description.Trim());
        }

        /// <summary>
        /// Adds new Point element to Preacemark node.
        /// </summary>
        /// <param name="longitude">Longitude value.</param>
        /// <param name="latitude">Latitude value.</param>

        public void AddPoint(double longitude, double latitude)
        {
            XmlElement pointNode = this.AppendElement((XmlNode)m_placemarkNode, "Point");
            // Longitude comes first and altitude is fixed at 0, for example "12.5,41.9,0".
            this.AppendElement(pointNode, "coordinates", longitude.ToString(Culture) + "," + latitude.ToString(Culture) + ",0");
        }

        /// <summary>
        /// Adds new Style element to Preacemark node.
        /// </summary>
        /// <param name="name">Name of placemark.</param>
        /// <param name="radioID">RadioID value.</param>
        /// <param name="speed">Speed value.</param>
        /// <param name="updatedOn">UpdatedOn value.</param>
        /// <param name="description">Description value.</param>
        private void AddStyle(string name, string radioID, string speed, string updatedOn, string description)
        {
            XmlElement styleNode = this.AppendElement((XmlNode)m_placemarkNode, "Style");
            StringBuilder sb = new StringBuilder();
            // Parts of the balloon text are not escaped, and the whole string is set as inner XML
            // below.
            sb.Append("<![CDATA[");
            sb.Append("<h2>" + name + "</h2> ");
            sb.Append("<b>RadioID:</b>" + " "+ radioID + "<br/> ");
            if (!string.IsNullOrEmpty(speed))
            {
                sb.Append("<b>Speed:</b> " + speed + ";<br/> ");
            }
            if (!string.IsNullOrEmpty(updatedOn))
            {
                sb.Append("<b>Updated on:</b> " + updatedOn + "<br/>");
            }
            // Compares with empty rather than null, because the caller has already trimmed it.
            if (description != string.Empty)
            {
                sb.Append(description + "<br/> ");
            }
            sb.Append("<br/> ");
            sb.Append("]]>");

            XmlElement balloonStyleNode = this.AppendElement((XmlNode)styleNode, "BalloonStyle");
            // InnerXml keeps the CDATA section as markup instead of escaping it into text.
            this.AppendXMLElement(balloonStyleNode, "text", sb.ToString());

            this.AddIconStyle(styleNode);
        }

        /// <summary>
        /// Adds new IconStyle element to Style node.
        /// </summary>
        private void AddIconStyle(XmlElement styleNode)
        {
            // No IconStyle is written when IconHref is empty, so the viewer uses its default icon.
            if (!string.IsNullOrEmpty(this.IconHref))
            {
                XmlElement iconStyleNode = this.AppendElement((XmlNode)styleNode, "IconStyle");
                XmlElement iconNode = this.AppendElement((XmlNode)iconStyleNode, "Icon");
                this.AppendElement(iconNode, "href", this.IconHref);
            }
        }

        /// <summary>
        /// Appends child element with name <paramref name="elementName"/> to root node <paramref name="rootNode"/>.
        /// </summary>
        /// <param name="rootNode">Root node.</param>
        /// <param name="elementName">Name of elemenet which is appended.</param>
        private XmlElement AppendElement(XmlNode rootNode, string elementName)
        {
            XmlElement e = Document.CreateElement(elementName, rootNode.NamespaceURI);
            rootNode.AppendChild(e);
            return e;
        }

        private void AppendElement(XmlElement rootNode, string elementName, object elementValue)
        {
            // A null value writes an empty element instead of failing.
            this.AppendElement((XmlNode)rootNode, elementName).InnerText = (elementValue == null) ? string.Empty : elementValue.ToString();
        }

        private void AppendXMLElement(XmlElement rootNode, string elementName, object elementValue)
        {
            this.AppendElement((XmlNode)rootNode, elementName).InnerXml = (elementValue == null) ? string.Empty : elementValue.ToString();
        }
    }
}
