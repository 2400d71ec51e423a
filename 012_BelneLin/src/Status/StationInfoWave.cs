/*
 * Describes a station reached over a host connection, with its network settings, credentials and a
 * list of audio routes, and saves and loads them as XML. Serialize lets the base class write its
 * part first, then adds attributes and an AudioPaths child with one AudioPath element per route.
 * Deserialize reads the same layout back in the same order. Only the password is encrypted, keyed
 * by the station's Guid text. GetUsedPorts reports the local TCP port so a caller can see which
 * ports this station occupies.
 */
using System;
using System.Net.Sockets;
using System.Xml;

using BelneLin.Common;
using BelneLin.Properties;
using BelneLin.Status.AudioPath;

namespace BelneLin.Status
{
	public class StationInfoWave : StationInfoCommon
	{
		/// <summary>
		/// Written as ConfigVersion on save; a stored element without that attribute reads as
		/// version 0.
		/// </summary>
		private static int C_VERSION = 1;

		public StationInfoWave() { }

		private string m_hostName = string.Empty;
		public string HostName
		{
			get { return m_hostName; }
			set { m_hostName = value; }
		}

		private int m_hostPort = 4502;
		public int HostPort
		{
			get { return m_hostPort; }
			set { m_hostPort = value; }
		}

		private string m_localInterface = string.Empty;
		public string LocalInterface
		{
			get { return m_localInterface; }
			set { m_localInterface = value; }
		}

		private int m_localPort;
		public int LocalPort
		{
			get { return m_localPort; }
			set { m_localPort = value; }
		}

		private bool m_useProxy = true;
		public bool UseProxy
		{
			get { return m_useProxy; }
			set { m_useProxy = value; }
		}

		private string m_userName = string.Empty;
		public string UserName
		{
			get { return m_userName; }
			set { m_userName = value; }
		}

		private string m_password = string.Empty;
		public string Password
		{
			get { return m_password; }
			set { m_password = value; }
		}

		private string m_profileId = string.Empty;
		public string ProfileId
		{
			get { return m_profileId; }
			set { m_profileId = value; }
		}

		/// <summary>
		/// Owned by the station and exposed without a setter, so callers edit the list in place;
		/// Deserialize clears and refills this same instance.
		/// </summary>
		private System.Collections.Generic.List<Status.AudioPath.AudioPathInfo> m_audioPaths = new System.Collections.Generic.List<AudioPathInfo>();
		public System.Collections.Generic.List<AudioPathInfo> AudioPaths
		{
			get { return m_audioPaths; }
		}

		public System.Collections.Generic.IEnumerable<UsedPortInfo> GetUsedPorts()
		{
			// Yields nothing when the station is unused or LocalPort is 0, so an unset local port
			// is never reported. Otherwise it yields exactly one entry: a single TCP port that is
			// not shared, labelled with the service type text followed by the station name in
			// single quotes.
			if (this.Used && this.LocalPort != 0)
			{
				yield return new UsedPortInfo(this.LocalPort, 1, ProtocolType.Tcp, this.LocalInterface, Resources.ServiceType_Wave + " '" + this.Name + "'", UsedPortInfo.PortShareModes.None);
			}
		}

        public override void Serialize(XmlElement node)
        {
            base.Serialize(node);

            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "ConfigVersion", C_VERSION);
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "HostName", this.m_hostName);
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "HostPort", this.m_hostPort);
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalInterface", this.m_localInterface);
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "LocalPort", this.m_localPort);
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "UserName", this.m_userName);
            // UserName above stays plain text; only the password goes through the crypter, keyed
            // by this station's Guid string, so the same Guid is needed to read it back.
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "Password", Common.DefaultCrypter.Encrypt(this.Guid.ToString(), this.m_password));
            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "UseProxy", this.m_useProxy);

            Common.XmlHelper.AppendAttribute(node.OwnerDocument, node, "ProfileId", this.m_profileId);

            XmlElement nodeAudioPaths = Common.XmlHelper.AppendElement(node.OwnerDocument, node, "AudioPaths");
            foreach (AudioPathInfo ap in this.m_audioPaths)
            {
                XmlElement nodeAudioPath = Common.XmlHelper.AppendElement(nodeAudioPaths.OwnerDocument, nodeAudioPaths, "AudioPath");
                Common.XmlHelper.AppendAttribute(nodeAudioPath.OwnerDocument, nodeAudioPath, "PathId", ap.Id);
                Common.XmlHelper.AppendAttribute(nodeAudioPath.OwnerDocument, nodeAudioPath, "Used", ap.Used);
                // The enum is stored as its integer value, which Deserialize casts back, so
                // reordering AudioPathType members would change the meaning of saved files.
                Common.XmlHelper.AppendAttribute(nodeAudioPath.OwnerDocument, nodeAudioPath, "AudioPathType", (int)ap.PathType);
                Common.XmlHelper.AppendAttribute(nodeAudioPath.OwnerDocument, nodeAudioPath, "AudioPathSource", ap.SourceId);
                Common.XmlHelper.AppendAttribute(nodeAudioPath.OwnerDocument, nodeAudioPath, "AudioPathTarget", ap.TargetId);

                XmlElement nodeVolume = Common.XmlHelper.AppendElement(nodeAudioPath.OwnerDocument, nodeAudioPath, "Volume");
                ap.Volume.Serialize(nodeVolume);
            }
        }

        public override void Deserialize(XmlElement node)
        {
            // Runs first; the password decryption below keys on this.Guid, so it depends on the
            // value in place after this call.
            base.Deserialize(node);

            int version = int.Parse(Common.XmlHelper.GetAttributeValue(node, "ConfigVersion", "0"));
            this.m_hostName = Common.XmlHelper.GetAttributeValue(node, "HostName", m_hostName);
            // The current value is passed as the default text and parsed back; a present but
            // non-numeric value makes int.Parse throw FormatException, leaving the fields assigned
            // earlier in this method already changed.
            this.m_hostPort = int.Parse(Common.XmlHelper.GetAttributeValue(node, "HostPort", m_hostPort.ToString()));
            this.m_localInterface = Common.XmlHelper.GetAttributeValue(node, "LocalInterface", m_localInterface);
            this.m_localPort = int.Parse(Common.XmlHelper.GetAttributeValue(node, "LocalPort", m_localPort.ToString()));
            this.m_userName = Common.XmlHelper.GetAttributeValue(node, "UserName", m_userName);
            this.m_password = Common.DefaultCrypter.Decrypt(this.Guid.ToString(), Common.XmlHelper.GetAttributeValue(node, "Password", string.Empty));
            this.m_useProxy = Common.XmlHelper.TryGetAttributeBoolean(node, "UseProxy", m_useProxy);
            this.m_profileId = Common.XmlHelper.GetAttributeValue(node, "ProfileId", m_profileId);

            XmlElement nodeAudioPaths = node.SelectSingleNode("AudioPaths") as XmlElement;
            // Without an AudioPaths element the existing list is kept unchanged. With one, even an
            // empty one, the list is cleared and rebuilt, so an empty element yields zero routes.
            if (nodeAudioPaths != null)
            {
                this.m_audioPaths.Clear();
                foreach (XmlElement nodeAudioPath in nodeAudioPaths.SelectNodes("AudioPath"))
                {
                    // Starts from a fresh instance so that any attribute missing from the element
                    // keeps this constructor's value, which is passed as the parse default.
                    AudioPathInfo ap = new AudioPathInfo();

                    ap.Id = Guid.Parse(Common.XmlHelper.GetAttributeValue(nodeAudioPath, "PathId", ap.Id.ToString()));
                    ap.Used = bool.Parse(Common.XmlHelper.GetAttributeValue(nodeAudioPath, "Used", ap.Used.ToString()));
                    ap.PathType = (AudioPathType)int.Parse(Common.XmlHelper.GetAttributeValue(nodeAudioPath, "AudioPathType", ((int)ap.PathType).ToString()));
                    ap.SourceId = uint.Parse(Common.XmlHelper.GetAttributeValue(nodeAudioPath, "AudioPathSource", ap.SourceId.ToString()));
                    ap.TargetId = uint.Parse(Common.XmlHelper.GetAttributeValue(nodeAudioPath, "AudioPathTarget", ap.TargetId.ToString()));

                    XmlElement nodeVolume = nodeAudioPath.SelectSingleNode("Volume") as XmlElement;
                    // A route without a Volume child keeps the Volume object the fresh instance
                    // already holds.
                    if (nodeVolume != null)
                    {
                        ap.Volume.Deserialize(nodeVolume);
                    }

                    this.m_audioPaths.Add(ap);
                }
            }
        }

		protected internal override void MergeRuntime(StationInfoCommon source)
		{
			// Adds nothing of its own; merging is left entirely to the base class.
			base.MergeRuntime(source);
		}
    }
}
