/*
 * Reports a text-message send attempt to XML clients: a success flag plus a description meant for
 * the error case.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
	[Serializable]
	[XmlType(Namespace = "http://ralrenex.com/")]
	public class SendTextMessageResult
	{
		/// <summary>
		/// Sending result
		/// </summary>
		[XmlElement(Namespace = "http://ralrenex.com/")]
		public bool Success { get; set; }

		/// <summary>
		/// Error description
		/// </summary>
		[XmlElement(Namespace = "http://ralrenex.com/")]
		public string Description { get; set; }
	}
}
