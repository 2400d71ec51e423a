/*
 * Keeps a Used flag alongside a master configuration of type T and builds a full configuration
 * from it. GetFullConfiguration writes the master into a new XML document, reads that document
 * into a new T, and passes the result to the subclass's UpdateFullConfiguration before returning
 * it.
 */
#region Using
using System.Xml;
using BelneLin.Common;
#endregion
namespace BelneLin.Status
{
  public abstract class StationInfoCommonReserved<T> where T : StationInfoCommon, new()
  {
    #region Private fields

    private bool m_used;

    private readonly T m_master;
    #endregion
    #region Constructors

    public StationInfoCommonReserved(T master)
    {
      this.m_master = master;
    }

    #endregion

    protected abstract void UpdateFullConfiguration(T config);

    #region Public properties

    public bool Used
    {
      get { return m_used; }
      set
      {
        m_used = value;
      }
    }

    public T Master
    {
      get { return m_master; }
    }

    /// <summary>
    /// UpdateFullConfiguration only ever receives the newly deserialized instance, never the master
    /// itself.
    /// </summary>
    public T GetFullConfiguration()
    {
      var tempDoc = XmlHelper.MarkingXmlDocument(new XmlDocument());
      m_master.Serialize(tempDoc);

      var result = new T();
      result.Deserialize(tempDoc);

      UpdateFullConfiguration(result);

      return result;
    }

    #endregion

    #region Serialize / deserialize

    public virtual void Serialize(XmlElement node)
    {
      XmlHelper.AppendAttribute(node.OwnerDocument, node, "Used", m_used);
    }

    public virtual void Deserialize(XmlElement node)
    {
      m_used = bool.Parse(XmlHelper.GetAttributeValue(node, "Used", m_used.ToString()));
    }

    #endregion
  }
}
