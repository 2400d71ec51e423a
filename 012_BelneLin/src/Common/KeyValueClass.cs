namespace BelneLin.Common
{
    /// <summary>
    /// A key and a value held by reference, so it can stand in a queue of reference types.
    /// </summary>
    public class KeyValueClass<TKey, TValue>
    {
        public KeyValueClass(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; }
        public TValue Value { get; }
    }
}
