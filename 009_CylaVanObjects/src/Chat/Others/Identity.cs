/*
 * Value-type key made of two longs that compares by both fields, used as the id part of the cache
 * keys.
 */
using System;

namespace CylaVan.Objects.Chat.Others
{
    public struct Identity : IEquatable<Identity>
    {
        public long ID;
        public long Additional;

        public Identity(long id, long additional = 0)
        {
            ID = id;
            Additional = additional;
        }

        /// <summary>
        /// Example: for ID 1 and Additional 0, long hash 1 gives (391 + 1) * 23 + 0 = 9016.
        /// </summary>
        public override int GetHashCode() => ID.GetHashCode() switch { var hashCode => (unchecked(17 * 23) + hashCode) * 23 + Additional.GetHashCode() };

        public bool Equals(Identity other) => ID == other.ID && Additional == other.Additional;

        public override bool Equals(object obj)
        {
            if (obj is not Identity id)
                return false;
            return Equals(id);
        }

        public static bool operator ==(Identity left, Identity right) => left.Equals(right);
        public static bool operator !=(Identity left, Identity right) => !left.Equals(right);

        /// <summary>
        /// True exactly when the value equals default(Identity).
        /// </summary>
        public bool IsDefault => ID == 0 && Additional == 0;

        public override string ToString() => $"{ID}:{Additional}";
        /// <summary>
        /// Lets a plain long be used as an Identity; for example, 5 becomes 5:0.
        /// </summary>
        public static implicit operator Identity(long id) => new(id);
    }
}
