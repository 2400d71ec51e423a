/*
 * Byte recipient codes with explicit values 1 and 2.
 */
namespace CylaVan.Objects.Messages
{
    public enum ExtendedTextMessageRecipient : byte
    {
        Dispatcher = 1,
        Printer = 2
    }
}
