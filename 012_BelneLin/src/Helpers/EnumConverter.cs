using System;

namespace BelneLin.Helpers
{
    /// <summary>
    /// Number to enum member.
    /// </summary>
    public static class EnumConverter<T> where T : struct, IConvertible
    {
        public static T Convert(int value) => (T)Enum.ToObject(typeof(T), value);
    }
}
