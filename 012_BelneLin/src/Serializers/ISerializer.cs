/*
 * Pairs binary writing and reading of one T through a BinaryWriter and a BinaryReader.
 */
namespace BelneLin.Serializers
{
    using System.IO;

    public interface ISerializer<T>
    {
        void Serialize(BinaryWriter writer, T obj);
        T Deserialize(BinaryReader reader);
    }
}
