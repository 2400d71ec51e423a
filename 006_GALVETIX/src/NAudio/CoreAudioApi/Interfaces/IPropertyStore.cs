extern alias wasapi;
using System;
using System.Runtime.InteropServices;
using PropertyKey = wasapi::NAudio.CoreAudioApi.PropertyKey;
using PropVariant = wasapi::NAudio.CoreAudioApi.Interfaces.PropVariant;

namespace NAudio.CoreAudioApi.Interfaces
{
    /// <summary>
    /// IPropertyStore 
    /// 
    /// The IPropertyStore interface provides access to an object's properties. 
    /// </summary>
    [Guid("886d8eeb-8cf2-4446-8d02-cdba1dbdcf99")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPropertyStore
    {
        /// <summary>
        /// PreserveSig makes these methods return the HRESULT instead of throwing, so callers must
        /// check it, as PropertyStore does. Member order must follow the native interface order;
        /// reordering calls the wrong slot.
        /// </summary>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetCount(out int propCount);

        /// <summary>
        /// GetAt
        /// </summary>
        /// <param name="property">IN Property number to retrieve info on</param>
        /// <param name="key">Property Key</param>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetAt([In, MarshalAs(UnmanagedType.I4)] int property, out PropertyKey key);

        /// <summary>
        /// GetValue
        /// </summary>
        /// <param name="key">IN Property Key (fmtid/pid) to retrieve</param>
        /// <param name="value">Returned property value</param>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetValue([In] ref PropertyKey key, out PropVariant value);
        
        /// <summary>
        /// The caller must check the returned HRESULT for SetValue and Commit as for the getters.
        /// </summary>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int SetValue([In] ref PropertyKey key, [In] ref PropVariant value);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int Commit();

    }
}
