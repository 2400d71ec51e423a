using System;
using System.Runtime.InteropServices;

namespace NAudio.CoreAudioApi.Interfaces
{
    /// <summary>
    /// Sequential layout keeps field order equal to the native notification data. ChannelVolume
    /// holds only the first channel's volume; nChannels gives the count.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct AudioVolumeNotificationDataStruct
    {
        /// <summary>
        /// Event context
        /// </summary>
        public System.Guid guidEventContext;

        /// <summary>
        /// true if the new state of the endpoint volume object is muted
        /// </summary>
        [MarshalAs(UnmanagedType.VariantBool)]
        public bool bMuted;

        /// <summary>
        /// The new value of the master volume level of the audio stream
        /// that is adjusted by the endpoint volume object
        /// </summary>
        public float fMasterVolume;

        /// <summary>
        /// Channel count
        /// </summary>
        public uint nChannels;

        /// <summary>
        /// Channel volume
        /// </summary>
        [MarshalAs(UnmanagedType.R4)]
        public float ChannelVolume;

        /// <summary>
        /// The fields are filled by native marshalling. This only assigns them from managed code.
        /// </summary>
        private void FixCS0649()
        {
            guidEventContext = Guid.Empty;
            bMuted = false;
            fMasterVolume = 0f;
            nChannels = 0;
            ChannelVolume = 0f;
        }
    }
}
