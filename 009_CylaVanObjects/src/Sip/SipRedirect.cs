/*
 * Describes one SIP routing direction: whether it is used, a routing timeout, a source contact, a
 * destination contact and a call priority. It converts this to and from XML attributes, a binary
 * stream, and database command parameters or reader rows. Each of the six conversion methods holds
 * LockManager.Lock(this) for its whole body. The destination has two shapes: a User destination
 * carries a string id, while every other type carries a numeric id plus a system Guid and a site
 * number. The XML and database readers pick the shape from the stored contact type, and the binary
 * form leaves both contacts to ContactInfo's own serialization.
 */
using BelneLin.Common;
using CylaVan.Objects.Voice;
using BelneLin.Database;
using GALVETIX.Lock;
using BelneLin.Objects;
using System;
using System.Data.Common;
using System.IO;
using System.Xml;

namespace CylaVan.Objects.Sip;

/// <summary>
///     SIP-сервер.
///     Направления SIP-маршрутизации.
/// </summary>
public sealed class SipRedirect : ObjectBase, ISaveableToDatabase
{
    /// <summary>
    ///     Используется ли данное направление для маршрутизации.
    /// </summary>
    public bool Used { get; set; } = true;

    /// <summary>
    /// Backing field that all the serializers read and write directly; it defaults to 30 seconds,
    /// which is also the fallback when the XML Timeout attribute is absent.
    /// </summary>
    private TimeSpan m_timeout = TimeSpan.FromSeconds(30);
    /// <summary>
    /// Время таймаута маршрутизации. По-умолчанию 30 секунд.
    /// </summary>
    /// <value>The timeout.</value>
    public TimeSpan Timeout
    {
        get => m_timeout;
        set
        {
            m_timeout = value;
        }
    }

    /// <summary>
    /// Отправитель.
    /// </summary>
    public ContactInfo FromContact { get; set; }
        = new(ContactTypes.Source, 0);

    /// <summary>
    /// Получатель.
    /// </summary>
    public ContactInfo ToContact { get; set; }
        = new(ContactTypes.Drop, 0);

    /// <summary>
    /// Shortcuts over FromContact used by the equality tests and serializers; they read through the
    /// current contact, so replacing FromContact changes them at once.
    /// </summary>
    public ContactTypes FromContactType => FromContact.ContactType;
    public int FromContactId => FromContact.ContactId;
        
    /// <summary>
    /// Shortcuts over ToContact; which of them matter depends on ToContactType, since the
    /// serializers keep ToContactIdStr for User destinations and the numeric id, system and site
    /// for the others.
    /// </summary>
    public ContactTypes ToContactType => ToContact.ContactType;
    public int ToContactId => ToContact.ContactId;
    public string ToContactIdStr => ToContact.ContactIdStr;

    public Guid ToSystemId => ToContact.SystemId;
    public int ToSiteId => ToContact.SiteId;

    /// <summary>
    /// Приоритет вызова.
    /// </summary>
    public CallPriority Priority { get; set; } = CallPriority.Normal;

    #region .ctor

    public SipRedirect()
    {
    }

    public SipRedirect(SipRedirect source)
    {
        Update(source);
    }

    /// <summary>
    /// Builds the object straight from a stream written by Serialize(BinaryWriter), in the same
    /// field order.
    /// </summary>
    public SipRedirect(BinaryReader reader)
    {
        Deserialize(reader);
    }
    #endregion

    /// <summary>
    /// Matches two redirects by source only: contact type and numeric id; Used, Timeout, Priority
    /// and the destination play no part.
    /// </summary>
    public bool TestEqualsFrom(SipRedirect other)
    {
        return FromContactType == other.FromContactType &&
               FromContactId == other.FromContactId;
    }

    /// <summary>
    /// Matches by destination using all five destination fields, so User destinations must share
    /// the string id and numeric ones also need the same system Guid and site.
    /// </summary>
    public bool TestEqualsTo(SipRedirect other)
    {
        return ToContactType == other.ToContactType &&
               ToContactId == other.ToContactId &&
               ToContactIdStr == other.ToContactIdStr &&
               ToSystemId == other.ToSystemId &&
               ToSiteId == other.ToSiteId;
    }

    #region ObjectBase Members

    public override ObjectType ObjectType => ObjectType.SipRedirect;

    public void Serialize(XmlElement node)
    {
        using LockManager.LockItem readLock = LockManager.Lock(this);
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", Used);
        // Timeout is written as whole seconds; for example, 30.9 s becomes 30 because the cast
        // truncates.
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "Timeout", (int)m_timeout.TotalSeconds);

        XmlHelper.AppendAttribute(node.OwnerDocument, node, "FromContactType", (int)FromContactType);
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "FromContactId", FromContactId);

        XmlHelper.AppendAttribute(node.OwnerDocument, node, "ToContactType", (int)ToContactType);
        // User destinations store only the string id under ToContactId; other types write the
        // numeric id with system and site. Deserialize(XmlElement) branches on the same test, so
        // both must change together.
        if (ToContactType == ContactTypes.User)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ToContactId", ToContactIdStr);
        }
        else
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ToContactId", ToContactId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ToSystemId", ToSystemId);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "ToSiteId", ToSiteId);
        }

        // Priority goes through byte first, so the attribute holds the enum's byte value as a
        // decimal number.
        XmlHelper.AppendAttribute(node.OwnerDocument, node, "Priority", (int)(byte)Priority);
    }

    public void Deserialize(XmlElement node)
    {
        using LockManager.LockItem writeLock = LockManager.Lock(this);
        // Used, Timeout, ToContactType and Priority fall back to the current values when their
        // attribute is missing, so a freshly built object keeps true, 30 s, Drop and Normal.
        Used = bool.Parse(XmlHelper.GetAttributeValue(node, "Used", Used.ToString()));
        m_timeout = TimeSpan.FromSeconds(int.Parse(XmlHelper.GetAttributeValue(node, "Timeout", ((int)m_timeout.TotalSeconds).ToString())));

        // The source contact is rebuilt each time from its type and id attributes; unlike the
        // destination it has no User branch.
        FromContact = new ContactInfo(
            (ContactTypes)XmlHelper.TryGetAttributeInt(node, "FromContactType"),
            XmlHelper.TryGetAttributeInt(node, "FromContactId"));

        var toContactType = (ContactTypes)int.Parse(XmlHelper.GetAttributeValue(node, "ToContactType", ((int)ToContactType).ToString()));
        // Chooses the destination shape from the parsed type, mirroring the branch in
        // Serialize(XmlElement).
        if (toContactType == ContactTypes.User)
        {
            ToContact = new ContactInfo(
                toContactType,
                XmlHelper.GetAttributeValue(node, "ToContactId", string.Empty));
        }
        else
        {
            ToContact = new ContactInfo(
                toContactType,
                XmlHelper.TryGetAttributeInt(node, "ToContactId"),
                XmlHelper.TryGetAttributeGuid(node, "ToSystemId"),
                XmlHelper.TryGetAttributeInt(node, "ToSiteId"));
        }

        // Parsed as int and narrowed to byte before the enum cast, matching the byte-based value
        // that Serialize writes.
        Priority = (CallPriority)(byte)int.Parse(XmlHelper.GetAttributeValue(node, "Priority", ((int)Priority).ToString()));
    }

    public override void Serialize(BinaryWriter writer)
    {
        using LockManager.LockItem readLock = LockManager.Lock(this);
        // The order here is the stream layout that Deserialize(BinaryReader) reads back: ID, Used,
        // timeout, source, destination, priority.
        writer.Write(ID);
        writer.Write(Used);
        // Timeout travels as a ushort count of whole seconds, so only 0 to 65535 seconds round
        // trip; the default 30 s is written as 30.
        writer.Write((ushort)m_timeout.TotalSeconds);

        FromContact.Serialize(writer);
        ToContact.Serialize(writer);

        writer.Write((byte)Priority);
    }

    public override void Deserialize(BinaryReader reader)
    {
        using LockManager.LockItem writeLock = LockManager.Lock(this);
        // Reads in exactly the order Serialize(BinaryWriter) writes; a change to one side must be
        // made to the other.
        ID = reader.ReadInt32();
        Used = reader.ReadBoolean();
        m_timeout = TimeSpan.FromSeconds(reader.ReadUInt16());

        FromContact = new ContactInfo(reader);
        // Both contacts come from ContactInfo's stream constructor, so ContactInfo owns the
        // contact part of the layout.
        ToContact = new ContactInfo(reader);

        Priority = (CallPriority)reader.ReadByte();
    }

    #endregion

    #region DB Members

    public void Serialize(TrboCommand cmd)
    {
        using LockManager.LockItem writeLock = LockManager.Lock(this);
        // Clears earlier parameters so the same command can be reused for another redirect.
        cmd.RemoveParameters();
        cmd.AddParameter("id", ID);
        cmd.AddParameter("used", Used);
        cmd.AddParameter("timeout", m_timeout.TotalSeconds);

        cmd.AddParameter("fromContactType", (byte)FromContactType);
        cmd.AddParameter("fromContactId", FromContactId);

        cmd.AddParameter("toContactType", (byte)ToContactType);
        // Both destination id forms and the system and site are written whatever the type; only
        // the reader chooses between them.
        cmd.AddParameter("toContactId", ToContactId);
        cmd.AddParameter("toContactName", ToContactIdStr);
        cmd.AddParameter("toSystemId", ToSystemId);
        cmd.AddParameter("toSiteId", ToSiteId);

        cmd.AddParameter("priority", (byte)Priority);
    }

    public void Deserialize(DbDataReader reader)
    {
        using LockManager.LockItem writeLock = LockManager.Lock(this);
        ID = reader.GetInt32(reader.GetOrdinal("id"));
        Used = reader.GetBoolean(reader.GetOrdinal("used"));
        m_timeout = TimeSpan.FromSeconds(reader.GetInt32(reader.GetOrdinal("timeout")));

        FromContact = new ContactInfo(
            (ContactTypes)reader.GetByte(reader.GetOrdinal("fromContactType")),
            reader.GetInt32(reader.GetOrdinal("fromContactId")));

        // For User the destination comes from the toContactName column, otherwise from
        // toContactId, toSystemId and toSiteId, the same split as the XML form.
        var toContactType = (ContactTypes)reader.GetByte(reader.GetOrdinal("toContactType"));
        if (toContactType == ContactTypes.User)
        {
            ToContact = new ContactInfo(
                toContactType,
                reader.GetString(reader.GetOrdinal("toContactName")));
        }
        else
        {
            ToContact = new ContactInfo(
                toContactType,
                reader.GetInt32(reader.GetOrdinal("toContactId")),
                reader.GetGuid(reader.GetOrdinal("toSystemId")),
                reader.GetInt32(reader.GetOrdinal("toSiteId")));
        }

        Priority = (CallPriority)reader.GetByte(reader.GetOrdinal("priority"));
    }

    #endregion
}
