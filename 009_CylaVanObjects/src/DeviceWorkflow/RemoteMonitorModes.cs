/*
 * Remote monitor modes numbered from 0; Normal is an alias of Audio, so both name the default
 * value 0.
 */
using CylaVan.Objects.Policies.EventManager.EventSources;
using CylaVan.Objects.Profiles;

namespace CylaVan.Objects.DeviceWorkflow
{
    public enum RemoteMonitorModes
    {
        Audio,
        Video,
        Audio_Record,
        Photo_Front,
        Photo_Back,
        Video_Front,
        Video_Back,
        RemoteControl,
        Normal = Audio,
    }
}
