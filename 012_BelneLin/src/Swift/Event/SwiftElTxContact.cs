/*
 * Represents a transmit contact event, decoded from a buffer or built from values, holding a
 * contact kind and an identifier.
 */
namespace BelneLin.Swift.Event
{
    public class SwiftElTxContact : SwiftEvent
    {
        public enum TxContactTypes
        {
            None,
            Group,
            Private,
            BroadCast,
        }

        public SwiftElTxContact(byte[] data, int offset) : base(SwiftEventTypes.TxContact)
        {
            // Skips the byte at offset, reads the kind byte, then a variable-length unsigned id;
            // the caller's offset is not advanced.
            offset++;
            ContactType = (TxContactTypes)data[offset++];
            // The unchecked cast turns ids above int.MaxValue into negative numbers.
            ContactId = (int)Formatter.UnPackU32var(data, ref offset);
        }

        public SwiftElTxContact(TxContactTypes contactType, int contactId) : base(SwiftEventTypes.TxContact)
        {
            ContactType = contactType;
            ContactId = contactId;
        }

        public TxContactTypes ContactType { get; }
        public int ContactId { get; }

        public override string ToString()
        {
            return string.Format("Event: {0}, ContactType: {1}, ContactId: {2} ", Event, ContactType, ContactId);
        }
    }
}
