/*
 * AddEventActionFlag, 0x0f, masks the low four bits: these cover RiseException and
 * OverwriteHandler but not CatchMethodExecption.
 */
using System;

namespace BelneLin.Weak.Events
{
    [Flags]
    public enum WeakEventBehaviour : Byte
    {
        DoNothing = 0x0,
        RiseException = 0x1,
        OverwriteHandler = 0x2,
        CatchMethodExecption = 0x10,
        AddEventActionFlag = 0x0f,
    }
}
