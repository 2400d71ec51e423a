/*
 * Holds the SIP registration state of one user on a server: server name, SIP id, whether it is
 * external, whether registration succeeded, and either the registration time or the error text.
 * The binary form is conditional. A registered entry carries the time and, when external, the
 * external endpoint, while an unregistered one carries only the error string. Deserialize resets
 * the fields the stream omits to their defaults, and Equals compares every field.
 */
using BelneLin.Common;
using GALVETIX.Time;
using System;
using System.IO;
using System.Net;

namespace CylaVan.Objects.Sip;

/// <summary>
/// SIP-сервер.
/// Информация о регистрации активного пользователя к SIP-серверу.
/// </summary>
public class SipRegistrationInfo : ISerializableObject, IEquatable<SipRegistrationInfo>
{
    #region Private Member
    private bool m_registered;
    private bool m_isExternal;
    private string m_serverName = string.Empty;
    private string m_sipId = string.Empty;
    private DateTimeEx m_registerTime = DateTimeEx.MinValue;
    private string m_registerError = string.Empty;
    /// <summary>
    /// Starts as IPAddress.None with port 0, the same value Deserialize restores whenever the
    /// stream carries no endpoint.
    /// </summary>
    private IPEndPoint m_externalEndPoint = new(IPAddress.None, 0);
    #endregion

    #region .ctor

    public SipRegistrationInfo()
    {
    }

    /// <summary>
    /// Field-by-field copy; the IPEndPoint reference is shared with other rather than rebuilt.
    /// </summary>
    public SipRegistrationInfo(SipRegistrationInfo other)
    {
        m_serverName = other.m_serverName;
        m_sipId = other.m_sipId;
        m_isExternal = other.m_isExternal;
        m_registered = other.m_registered;
        m_registerTime = other.m_registerTime;
        m_registerError = other.m_registerError;
        m_externalEndPoint = other.m_externalEndPoint;
    }

    #endregion

    #region Public Properties

    public string ServerName
    {
        get => m_serverName;
        set => m_serverName = value;
    }

    public string SipId
    {
        get => m_sipId;
        set => m_sipId = value;
    }

    public bool Registered
    {
        get => m_registered;
        set => m_registered = value;
    }

    public DateTimeEx RegisterTime
    {
        get => m_registerTime;
        set => m_registerTime = value;
    }

    public string RegisterError
    {
        get => m_registerError;
        set => m_registerError = value;
    }

    public bool IsExternal
    {
        get => m_isExternal;
        set => m_isExternal = value;
    }

    public IPEndPoint ExternalEndPoint
    {
        get => m_externalEndPoint;
        set => m_externalEndPoint = value;
    }

    #endregion

    #region ISerializableObject Members

    public void Serialize(BinaryWriter writer)
    {
        writer.Write(m_serverName);
        writer.Write(m_sipId);
        writer.Write(m_isExternal);

        writer.Write(m_registered);
        // Only the fields that fit the current state are written: an unregistered entry ends with
        // the error text, while a registered external one ends with the time and the endpoint.
        if (m_registered)
        {
            m_registerTime.Serialize(writer);
            if (m_isExternal)
            {
                SerializeHelper.SerializeIPEndPoint(writer, m_externalEndPoint);
            }
        }
        else
        {
            writer.Write(m_registerError);
        }
    }

    public void Deserialize(BinaryReader reader)
    {
        m_serverName = reader.ReadString();
        m_sipId = reader.ReadString();
        m_isExternal = reader.ReadBoolean();

        m_registered = reader.ReadBoolean();
        // The registered flag read here decides the rest of the layout, so this branch must stay
        // in step with Serialize.
        if (m_registered)
        {
            m_registerTime = DateTimeEx.Deserialize(reader);
            m_externalEndPoint = m_isExternal ? SerializeHelper.DeserializeIPEndPoint(reader) : new IPEndPoint(IPAddress.None, 0);
            // Cleared so that an error from an earlier state does not survive reading a successful
            // registration.
            m_registerError = string.Empty;

        }
        else
        {
            m_registerTime = DateTimeEx.MinValue;
            m_externalEndPoint = new IPEndPoint(IPAddress.None, 0);
            m_registerError = reader.ReadString();
        }
    }

    #endregion
    #region IEquatable<SipRegistrationInfo> Members

    /// <summary>
    /// Value equality over all seven fields; the endpoint is compared with IPEndPoint.Equals, by
    /// address and port rather than by reference.
    /// </summary>
    public bool Equals(SipRegistrationInfo other)
    {
        return m_serverName == other.m_serverName &&
               m_sipId == other.m_sipId &&
               m_isExternal == other.m_isExternal &&
               m_registered == other.m_registered &&
               m_registerTime == other.m_registerTime &&
               m_registerError == other.m_registerError &&
               m_externalEndPoint.Equals(other.m_externalEndPoint);
    }

    #endregion
}
