/*
 * Site kinds with explicit values; Console is 0, the enum's default value.
 */
using System;

namespace BelneLin.Status
{
    public enum EnumSiteType
    {
        Console = 0,
        Pstn = 1
    };
}
