/*
 * Reinterprets an int's 32 bits as a float bit pattern, not numerically converting the value.
 */
using System;
using System.Text;

namespace BelneLin.Helpers
{
    public static class IntHelper
    {
        public static float IntToFloat (int value)
        {
            // Both calls use machine byte order, so bits pass unchanged; e.g. 1065353216
            // (0x3F800000) gives 1.0f.
            return BitConverter.ToSingle(BitConverter.GetBytes(value), 0);
        }
    }
}
