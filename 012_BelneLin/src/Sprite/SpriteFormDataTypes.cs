/*
 * Byte-backed codes 0 to 4 naming the data types of Sprite form values.
 */
namespace BelneLin.Sprite
{
    public enum SpriteFormDataTypes : byte
    {
        Byte = 0,
        UIntVar = 1,
        String = 2,
        ByteString = 3,
        GpsPos = 4,
    }
}
