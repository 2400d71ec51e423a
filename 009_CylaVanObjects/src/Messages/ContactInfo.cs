/*
 * Models a message contact as a type plus either a numeric id or a string id, with an editable
 * caption. SaveToString and Parse form a colon-separated text round trip, while ToString gives a
 * readable form that uses enum names. Equality and hashing treat the caption as significant only
 * when neither id is set. CompareTo orders by type, then numeric id, then string id, then caption.
 */
using System;

namespace CylaVan.Objects.Messages {
  /// <summary>
  /// Different message contacts.
  /// </summary>
  public enum ContactTypes {
    Unknown = 0,
    Dispatcher = 1,
    Radio = 2,
    Phone = 3,
    RadioGroup = 4,
    UserGroup = 5,
    All = 255,
  }

  public class ContactInfo : IComparable<ContactInfo>, IEquatable<ContactInfo> {
    /// <summary>
    /// Shared placeholder with Unknown type, id 0 and no string id; Equals compares contacts like
    /// this by caption.
    /// </summary>
    private static readonly ContactInfo m_empty = new ContactInfo(ContactTypes.Unknown, 0, string.Empty);

    private readonly ContactTypes m_contactType;
    private readonly int m_contactId;
    private readonly string m_contactIdStr;
    private string m_caption;

    public ContactInfo(ContactTypes contactType, int contactId, string caption) {
      m_contactType = contactType;
      m_contactId = contactId;
      m_contactIdStr = string.Empty;
      m_caption = caption;
    }

    /// <summary>
    /// A string-id contact keeps its numeric id at 0, and SaveToString, ToString, Equals and
    /// GetHashCode use that 0 to choose the string id.
    /// </summary>
    public ContactInfo(ContactTypes contactType, string contactIdStr, string caption) {
      m_contactType = contactType;
      m_contactId = 0;
      m_contactIdStr = contactIdStr;
      m_caption = caption;
    }

    public static ContactInfo Empty {
      get { return m_empty; }
    }

    public string SaveToString() {
      // A leading '!' marks the string-id form, e.g. Phone with id "abc" and caption "Bob" saves
      // as "3:!abc:Bob", while numeric id 42 saves as "3:42:Bob".
      if(m_contactId == 0 && m_contactIdStr != string.Empty) {
        return ((int) m_contactType) + ":!" + m_contactIdStr + ":" + m_caption;
      }
      return ((int) m_contactType) + ":" + m_contactId + ":" + m_caption;
    }

    public override string ToString() {
      if (m_contactId == 0 && m_contactIdStr != string.Empty) {
        return (m_contactType + ":" + m_contactIdStr + ":" + m_caption);
      }
      return (m_contactType + ":" + m_contactId + ":" + m_caption);
    }

    /// <summary>
    /// Reads SaveToString's format: text before the first colon is the type, the next segment is
    /// the id, and everything after the second colon is the caption, so captions may contain
    /// colons. Any part that fails to parse as an integer becomes 0, and a string with no colon is
    /// read as a type only.
    /// </summary>
    public static ContactInfo Parse(string value) {
      int contactType = 0;
      int contactId = 0;
      string strId = string.Empty;
      string caption = string.Empty;

      int begin = 0;
      int end = value.IndexOf(':', begin);
      if(end > begin) {
        int.TryParse(value.Substring(begin, end - begin), out contactType);
        begin = end + 1;
        end = value.IndexOf(':', begin);
        if (end > begin) {
          string temp = value.Substring(begin, end - begin);
          // A '!' prefix selects the string id; otherwise the segment is parsed as a number.
          if(temp.StartsWith("!")) {
            strId = temp.Substring(1);
          } else {
            int.TryParse(temp, out contactId);
          }

          begin = end + 1;
          caption = value.Substring(begin);
        } else {
          string temp = value.Substring(begin);
          if (temp.StartsWith("!")) {
            strId = temp.Substring(1);
          } else {
            int.TryParse(temp, out contactId);
          }
        }
      } else {
        int.TryParse(value.Substring(begin), out contactType);
      }
      // An empty or whitespace string id, as in "3:!:Bob", falls back to the numeric constructor
      // with id 0.
      if(contactId == 0 && !string.IsNullOrWhiteSpace(strId)) {
        return new ContactInfo((ContactTypes)contactType, strId, caption);
      }
      return new ContactInfo((ContactTypes)contactType, contactId, caption);
    }

    public int CompareTo(ContactInfo other) {
      int res = m_contactType.CompareTo(other.m_contactType);
      if(res != 0) {
        return res;
      }
      res = m_contactId.CompareTo(other.m_contactId);
      if(res != 0) {
        return res;
      }
      res = m_contactIdStr.CompareTo(other.m_contactIdStr);
      if(res != 0) {
        return res;
      }
      return m_caption.CompareTo(other.m_caption);
    }

    public bool Equals(ContactInfo other) {
      if(ReferenceEquals(other, null)) {
        return false; 
      }
      if(m_contactType != other.m_contactType) {
        return false;
      }
      if(m_contactId != other.m_contactId) {
        return false;
      }
      if (m_contactIdStr != other.m_contactIdStr) {
        return false;
      }
      // Caption counts only for contacts with no id at all, so two contacts with the same type and
      // id but different captions are equal.
      if(m_contactId == 0 && m_contactIdStr == string.Empty) {
        return m_caption == other.m_caption;
      }
      return true;
    }

    public override bool Equals(object obj) {
      return obj is ContactInfo && Equals((ContactInfo)obj);
    }

    /// <summary>
    /// Hashes the same key that Equals uses: the numeric id if set, else the string id, else the
    /// caption, so equal contacts hash alike.
    /// </summary>
    public override int GetHashCode() {
      string temp;
      if(m_contactId != 0) {
        temp = ((int) m_contactType) + ":" + m_contactId;
      } else if(m_contactIdStr != string.Empty) {
        temp = ((int) m_contactType) + ":" + m_contactIdStr;
      } else {
        temp = ((int) m_contactType) + ":" + m_caption;
      }
      return temp.GetHashCode();
    }

    /// <summary>
    /// Handles nulls itself so that comparing with null never calls Equals on a null reference.
    /// </summary>
    public static bool operator ==(ContactInfo first, ContactInfo second) {
      if(ReferenceEquals(first, null) && ReferenceEquals(second, null)) {
        return true;
      }
      if(ReferenceEquals(first, null) || ReferenceEquals(second, null)) {
        return false;
      }
      return first.Equals(second);
    }

    public static bool operator !=(ContactInfo first, ContactInfo second) {
      if (ReferenceEquals(first, null) && ReferenceEquals(second, null)) {
        return false;
      }
      if (ReferenceEquals(first, null) || ReferenceEquals(second, null)) {
        return true;
      }
      return !first.Equals(second);
    }

    public ContactTypes ContactType {
      get { return m_contactType; }
    }

    public int ContactId {
      get { return m_contactId; }
    }

    public string ContactIdStr {
      get { return m_contactIdStr; }
    }

    public string Caption {
      get { return m_caption; }
      // Caption is the only mutable field; changing it affects equality and hashing only for
      // contacts that have no id.
      set { m_caption = value; }
    }
  }
}
