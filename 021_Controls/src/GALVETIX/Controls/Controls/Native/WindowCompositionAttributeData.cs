/*
 * Sequential struct pairing an attribute id with a pointer to its data and that data's byte size,
 * for example 16 for AccentPolicy.
 */
using System;
using System.Runtime.InteropServices;

namespace GALVETIX.Controls.Controls.Native
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct WindowCompositionAttributeData
    {
        public WindowCompositionAttribute Attribute;
        public IntPtr Data;
        public int SizeOfData;
    }
}
