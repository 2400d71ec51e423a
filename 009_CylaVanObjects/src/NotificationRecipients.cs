using System;
using System.Collections.Generic;
using System.Linq;
using GALVETIX.Lock;
using System.IO;
using BelneLin.Common;
using BelneLin.Helpers;

using System.Xml.Linq;
using System.Xml.XPath;

namespace CylaVan.Objects
{
	namespace Notification
	{
		/// <summary>
		/// Recipients collection of notification message.
		/// </summary>
		/// <remarks>This type is thread-safe. All functions use global synchronization lock object.</remarks>
		public class NotificationRecipients : ISerializableObject
		{
			/// <summary>
			/// Current serializing version.
			/// </summary>
			private const byte C_VERSION = 2;
			/// <summary>
			/// List of external dispatchers destinations.
			/// </summary>
			public HashSet<int> Dispatchers { get; } = new HashSet<int>();
			/// <summary>
			/// List of authorized users emails destinations.
			/// </summary>
			public HashSet<int> Emails { get; } = new HashSet<int>();
			/// <summary>
			/// List of authorized users mobile phones destinations.
			/// </summary>
			public HashSet<int> Sms { get; } = new HashSet<int>();
			/// <summary>
			/// List of radio device destinations.
			/// </summary>
			public HashSet<int> Radios { get; } = new HashSet<int>();
			/// <summary>
			/// List of radio abonent group destinations.
			/// </summary>
			public HashSet<int> RadioGroups { get; } = new HashSet<int>();

			/// <summary>
			/// Constructor.
			/// </summary>
			public NotificationRecipients()
			{
			}

			/// <summary>
			/// Copy constructor.
			/// </summary>
			/// <param name="source"></param>
			public NotificationRecipients(NotificationRecipients source)
			{
				// Note: It's easier to implement copy constructor via deserialization. In case of heavy object structures it would be a bit slower
				// but more portable.
                using (MemoryStream stream = new MemoryStream())
                {
                    // The stream stays open after writing so the same bytes can be read back; the
                    // copy holds no reference to the source's sets, only their serialized
                    // contents.
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        source.Serialize(writer);
                        // Rewind is required: after Serialize the position is at the end, and
                        // reading from there would hit end of stream at once.
                        stream.Seek(0, SeekOrigin.Begin);
						var reader = new BinaryReader(stream);
						// This reads the version byte the source just wrote, so a copy always goes
						// through the current format and carries every flag, including self and
						// target radio.
						Deserialize(reader);
						return;
					}
				}
			}

			/// <summary>
			/// Clear recipients container and set default states.
			/// </summary>
			public void Clear()
			{
				EnableDispatchers = false;
				Dispatchers.Clear();
				EnableEmail = false;
				Emails.Clear();
				EnableSms = false;
				Sms.Clear();
				EnableSelfRadio = false;
				EnableTargetRadio = false;
				EnableRadios = false;
				Radios.Clear();
				EnableRadioGroups = false;
				RadioGroups.Clear();
			}

			/// <summary>
			/// Check if recipients are empty
			/// </summary>
			public bool IsEmpty
			{
				get
				{
					// A list category counts only when its flag is on and it holds at least one
					// id, so an enabled category with an empty list still reports empty. Self and
					// target radio count on the flag alone, since they carry no list.
					bool res = true;
					if (EnableDispatchers && Dispatchers.Count > 0)
						res = false;
					else
						if (EnableEmail && Emails.Count > 0)
						res = false;
					else
						if (EnableSms && Sms.Count > 0)
						res = false;
					else
						if (EnableSelfRadio || EnableTargetRadio)
						res = false;
					else
						if (EnableRadios && Radios.Count > 0)
						res = false;
					else
						if (EnableRadioGroups && RadioGroups.Count > 0)
						res = false;

					return res;
				}
			}

			/// <summary>
			/// Enable external dispatchers. The rule is that if list of dispatchers are empty and there's availible global dispatcher (which has global dispatcherId) then send notification to dispatcher. If it's enabled and some list of dispatchers are not empty - then send to this dispatchers too.
			/// </summary>
			public bool EnableDispatchers { get; set; }
			/// <summary>
			/// Enable emails global recipient. The rule is that if list is empty then email is sent to every active user in the system.
			/// </summary>
			public bool EnableEmail { get; set; }
			/// <summary>
			/// Enable SMS global recipient. The rule is that if list is empty then SMS is sent to every active user in the system with non-empty SMS number.
			/// </summary>
			public bool EnableSms { get; set; }
			/// <summary>
			/// Enables current user's RK as a recipient.
			/// </summary>
			public bool EnableSelfRadio { get; set; }

			/// <summary>
			/// Enables targeted radio as a recipient
			/// </summary>
			public bool EnableTargetRadio { get; set; }

			/// <summary>
			/// Enable radio devices notification. The rule is that if list of radio devices is empty then notification is broadcasted to all radio devices.
			/// </summary>
			public bool EnableRadios { get; set; }
			/// <summary>
			/// Enable radio device groups notification. The rule is that if list of radio device groups is empty then notification is broadcasted to all radio groups.
			/// </summary>
			public bool EnableRadioGroups { get; set; }

			/// <summary>
			/// Deserialize object from binary stream of old format (version 1).
			/// </summary>
			/// <param name="reader">A deserializing stream.</param>
			/// <exception cref="DeserializationException">If data in stream are corrupted.</exception>
			/// <deprecated>This method is only for backward compatility.</deprecated>
			public void DeserializeOld(BinaryReader reader)
			{
				// Version 1 layout has no version byte and only four flags, in this order.
				EnableDispatchers = reader.ReadBoolean();
				EnableEmail = reader.ReadBoolean();
				EnableSms = reader.ReadBoolean();
				EnableRadios = reader.ReadBoolean();
				// Version 1 had no separate flag for groups, so groups follow the radio device
				// flag. Self and target radio are not in this layout and keep their current
				// values.
				EnableRadioGroups = EnableRadios;
								
				// Lists follow the flags in the same order Serialize writes them.
				Dispatchers.Deserialize(reader);
				Emails.Deserialize(reader);
				Sms.Deserialize(reader);
				Radios.Deserialize(reader);
				RadioGroups.Deserialize(reader);
			}

			/// <summary>
			/// Serializes object to a binary stream.
			/// </summary>
			/// <param name="writer">A serializing stream.</param>
			public void Serialize(BinaryWriter writer)
			{
				using (LockManager.Lock(this))
				{
					// The version byte must come first and the field order below is the wire
					// format; Deserialize reads it back in exactly this order, so any layout
					// change needs a new C_VERSION and a matching branch there.
					writer.Write(C_VERSION);
					writer.Write(EnableDispatchers);
					writer.Write(EnableEmail);
					writer.Write(EnableSms);
					writer.Write(EnableSelfRadio);
					writer.Write(EnableTargetRadio);
					writer.Write(EnableRadios);
					writer.Write(EnableRadioGroups);

					Dispatchers.Serialize(writer);
					Emails.Serialize(writer);
					Sms.Serialize(writer);
					Radios.Serialize(writer);
					RadioGroups.Serialize(writer);
				}
			}

			/// <summary>
			/// Deserialize object from binary stream.
			/// </summary>
			/// <param name="reader">A deserializing stream.</param>
			/// <exception cref="DeserializationException">If data in stream are corrupted.</exception>
			public void Deserialize(BinaryReader reader)
			{
				using (LockManager.Lock(this))
				{
					// Any version of 2 or above is read with the version 2 layout.
					byte ver = reader.ReadByte();
					EnableDispatchers = reader.ReadBoolean();
					EnableEmail = reader.ReadBoolean();
					EnableSms = reader.ReadBoolean();
					// Version 2 inserted the self and target radio flags between SMS and radio
					// devices. For older data these two flags are not read and keep whatever
					// values the object already had.
					if (ver >= 2)
					{
						EnableSelfRadio = reader.ReadBoolean();
						EnableTargetRadio = reader.ReadBoolean();
					}
					EnableRadios = reader.ReadBoolean();
					EnableRadioGroups = reader.ReadBoolean();
					
					Dispatchers.Deserialize(reader);
					Emails.Deserialize(reader);
					Sms.Deserialize(reader);
					Radios.Deserialize(reader);
					RadioGroups.Deserialize(reader);
				}
			}

			/// <summary>
			/// Convert current object to XML string representation.
			/// </summary>
			/// <returns>XML string.</returns>
			public string SerializeXml()
			{
				using (LockManager.Lock(this))
				{
					var root = new XElement("Root");

					// A category element is written only when its flag is on or its list has ids.
					// Example: enabled dispatchers with id 5 give <Dispatchers
					// enable="true"><dispatcher>5</dispatcher></Dispatchers>.
					if (EnableDispatchers || Dispatchers.Any())
					{
						var dispatchersElement = new XElement("Dispatchers");
						root.Add(dispatchersElement);
						dispatchersElement.SetAttributeValue("enable", EnableDispatchers);
						foreach (var tmp in Dispatchers)
							dispatchersElement.Add(new XElement("dispatcher", tmp));
					}

					if (EnableEmail || Emails.Any())
					{
						var emailsElement = new XElement("Emails");
						root.Add(emailsElement);
						emailsElement.SetAttributeValue("enable", EnableEmail);
						foreach (var tmp in Emails)
							emailsElement.Add(new XElement("email", tmp));
					}
					if (EnableSms || Sms.Any())
					{
						var smsElement = new XElement("SMS");
						root.Add(smsElement);
						smsElement.SetAttributeValue("enable", EnableSms);
						foreach (var tmp in Sms)
							smsElement.Add(new XElement("sms", tmp));
					}

					// Self and target radio have no element of their own and are stored as
					// attributes here, so this element is written when any radio-related flag or
					// list is set.
					if (EnableSelfRadio || EnableTargetRadio || EnableRadios || EnableRadioGroups || Radios.Any() || RadioGroups.Any())
					{
						var radiosElement = new XElement("Radios");
						radiosElement.SetAttributeValue("SelfRadio", EnableSelfRadio);
						radiosElement.SetAttributeValue("TargetRadio", EnableTargetRadio);

						// <Devices><device>1</device><device>2</device><device>3</device></Devices>
						if (EnableRadios || Radios.Any())
						{
							var devicesElement = new XElement("Devices");
							// The devices flag is stored on the Radios element, not on Devices;
							// DeserializeXml reads it from the same place.
							radiosElement.SetAttributeValue("enable", EnableRadios);
							foreach (var tmp in Radios)
								devicesElement.Add(new XElement("device", tmp));

							radiosElement.Add(devicesElement);
						}

						// <DeviceGroups enable="true"><deviceGroup>1</deviceGroup></DeviceGroups>
						if (EnableRadioGroups || RadioGroups.Any())
						{
							var deviceGroupsElement = new XElement("DeviceGroups");
							// Unlike devices, the groups flag sits on its own element.
							deviceGroupsElement.SetAttributeValue("enable", EnableRadioGroups);

							foreach (var tmp in RadioGroups)
								deviceGroupsElement.Add(new XElement("deviceGroup", tmp));

							radiosElement.Add(deviceGroupsElement);
						}
						root.Add(radiosElement);
					}

					return root.ToString();
				}
			}

			/// <summary>
			/// Parse XML string.
			/// </summary>
			/// <param name="xml">XML as string.</param>
			public void DeserializeXml(string xml)
			{
				using (LockManager.Lock(this))
				{
					// Clearing first means any missing element or attribute leaves its category
					// disabled and empty. An empty string returns with everything cleared;
					// malformed XML throws from Parse after the clear.
					Clear();
					if (xml == string.Empty)
						return;

					var xdoc = XElement.Parse(xml);
					
					var dispatchersElement = xdoc.XPathSelectElement("/Dispatchers");
					if (dispatchersElement != null)
					{
						var enableAttr = dispatchersElement.Attribute("enable");
						bool enable;
						// A missing or unparseable value leaves the flag false from Clear.
						if (enableAttr != null && Boolean.TryParse(enableAttr.Value, out enable))
						{
							EnableDispatchers = enable;
						}
						// Child element names are not checked: any descendant element whose text
						// parses as an integer is taken, others are skipped, and repeated ids
						// collapse in the set.
						foreach (var e in dispatchersElement.DescendantNodes().Where(e => e.NodeType == System.Xml.XmlNodeType.Element).Cast<XElement>())
						{
							int id;
							if (Int32.TryParse(e.Value, out id))
							{
								Dispatchers.Add(id);
							}
						}
					}

					var emailsElement = xdoc.XPathSelectElement("/Emails");
					if (emailsElement != null)
					{
						var enableAttr = emailsElement.Attribute("enable");
						bool enable;
						if (enableAttr != null && Boolean.TryParse(enableAttr.Value, out enable))
						{
							EnableEmail = enable;
						}
						foreach (var e in emailsElement.DescendantNodes().Where(e => e.NodeType == System.Xml.XmlNodeType.Element).Cast<XElement>())
						{
							int id;
							if (Int32.TryParse(e.Value, out id))
							{
								Emails.Add(id);
							}
						}
					}

					var smsElement = xdoc.XPathSelectElement("/SMS");
					if (smsElement != null)
					{
						var enableAttr = smsElement.Attribute("enable");
						bool enable;
						if (enableAttr != null && Boolean.TryParse(enableAttr.Value, out enable))
						{
							EnableSms = enable;
						}
						foreach (var e in smsElement.DescendantNodes().Where(e => e.NodeType == System.Xml.XmlNodeType.Element).Cast<XElement>())
						{
							int id;
							if (Int32.TryParse(e.Value, out id))
							{
								Sms.Add(id);
							}
						}
					}

					var radiosElement = xdoc.XPathSelectElement("/Radios");
					if (radiosElement != null)
					{
						// self
						var selfRadioAttr = radiosElement.Attribute("SelfRadio");
						if (selfRadioAttr != null)
						{
							if (bool.TryParse(selfRadioAttr.Value, out var enableSelfRadio))
							{
								EnableSelfRadio = enableSelfRadio;
							}
						}
						// target
						var targetRadioAttr = radiosElement.Attribute("TargetRadio");
						if (targetRadioAttr != null)
						{
							if (bool.TryParse(targetRadioAttr.Value, out var enableTargetRadio))
							{
								EnableTargetRadio = enableTargetRadio;
							}
						}

						// Devices
						var enableAttr = radiosElement.Attribute("enable");
						bool enableRadios;
						if (enableAttr != null && Boolean.TryParse(enableAttr.Value, out enableRadios))
						{
							EnableRadios = enableRadios;
						}

						var devicesElement = radiosElement.XPathSelectElement("Devices");
						if (devicesElement != null)
						{
							foreach (var e in devicesElement.DescendantNodes().Where(e => e.NodeType == System.Xml.XmlNodeType.Element).Cast<XElement>())
							{
								int id;
								if (Int32.TryParse(e.Value, out id))
								{
									Radios.Add(id);
								}
							}
						}

						// Abonent groups
						var deviceGroupEl = radiosElement.XPathSelectElement("DeviceGroups");
						if (deviceGroupEl != null)
						{
							
							enableAttr = deviceGroupEl.Attribute("enable");
							if (enableAttr != null)
							{
								if (Boolean.TryParse(enableAttr.Value, out enableRadios))
								{
									EnableRadioGroups = enableRadios;
								}
							}
							else
							{
								// Same fallback as version 1 binary data: groups follow the radio
								// device flag. If DeviceGroups is absent entirely, the groups flag
								// stays false.
								EnableRadioGroups = EnableRadios;
								
							}

							foreach (var e in deviceGroupEl.DescendantNodes().Where(e => e.NodeType == System.Xml.XmlNodeType.Element).Cast<XElement>())
							{
								int id;
								if (Int32.TryParse(e.Value, out id))
								{
									RadioGroups.Add(id);
								}
							}
						}
					}
				}
			}
		}
	}
}
