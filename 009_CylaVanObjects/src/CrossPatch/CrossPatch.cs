using Microsoft.Win32;


namespace CylaVan.Objects.CrossPatch
{
    /// <summary>
    /// Byte-backed with implicit values 0 to 4; adding members in the middle shifts stored values.
    /// </summary>
    public enum CrossPatchMode : byte
    {
        ManyToMany,
        OneToMany,
        ManyToOne,
        PrivateCalls, 
        PrivateToGroup
    }
    public enum GroupPatchModes : byte
    {
        Always, 
        ByRadio
    }
    /// <summary>
    /// Starts at 1, so a zero value matches no mode.
    /// </summary>
    public enum PressCrosspatchPTT : byte
    {
        // Use PressPttIfActive if crosspatch is supposed to be on press if it is active and then turn off if it not busy. 
        PressPttIfActive = 1,
        // Use PressAlways if crosspatch is supposed to be always on on press PTT.
        PressAlways,
        Invisible
    }
}
