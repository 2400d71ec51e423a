// Belongs to 010_Common (GALVETIX.Common.Interfaces, beside ISerializeXml); kept here only until 010
// declares it, then this file goes and 005 references 010.
namespace GALVETIX.Common.Interfaces
{
    /// <summary>An object whose shown texts can be refreshed after a language switch.</summary>
    public interface ISupportLocalize
    {
        /// <summary>Refreshes the texts and returns the current caption.</summary>
        string Localize();
    }
}
