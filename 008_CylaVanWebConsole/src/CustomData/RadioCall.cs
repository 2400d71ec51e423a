/*
 * Describes one radio call for XML clients: a string record ID, when it happened, the calling and
 * called IDs, the channel name, the duration and the call type, each as an element in the shared
 * namespace.
 */
using System;

using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
  [Serializable]
  [XmlType(Namespace = "http://ralrenex.com/")]
  public class RadioCall
  {
    [XmlElement(Namespace = "http://ralrenex.com/")]
    public String RecordID { get; set; }

    /// <summary>
    /// XmlSerializer writes a DateTime according to its Kind, so setting Kind consistently keeps
    /// call times comparable.
    /// </summary>
    [XmlElement(Namespace = "http://ralrenex.com/")]
    public DateTime DateTimeCall { get; set; }

    [XmlElement(Namespace = "http://ralrenex.com/")]
    public int CallingID { get; set; }

    [XmlElement(Namespace = "http://ralrenex.com/")]
    public int CalledID { get; set; }

    [XmlElement(Namespace = "http://ralrenex.com/")]
    public String RadioChannel { get; set; }

    [XmlElement(Namespace = "http://ralrenex.com/")]
    public int CallDuration { get; set; }

    [XmlElement(Namespace = "http://ralrenex.com/")]
    public CallType TypeOfCall { get; set; }
  }
}
