namespace GALVETIX.Common.Interfaces
{
    public interface ISerializeXml
    {
        /// <summary>
        /// Returns this object as an XML string; the title names the root element.
        /// </summary>
        string SerializeXml(string title);
        void DeserializeXml(string source);
    }
}
