/*
 * Byte call types zero to six, with alias names sharing values one to four.
 */
namespace CylaVan.Objects.Voice
{   
    /// <summary>
    /// Тип вызова.
    /// </summary>    
    public enum CallTypes : byte
    {
        None = 0,
        PrivateCall = 1,
        GroupCall = 2,
        BroadcastCall = 3,
        RemoteMonitor = 4,
        Conference = 5,
        DeviceGroupInGroup = 6,
        /// <summary>
        /// Private and Individual equal PrivateCall, Group and DeviceGroup equal GroupCall, so
        /// ToString may return any name for a shared value.
        /// </summary>
        Private = PrivateCall,
        Group = GroupCall,
        Broadcast = BroadcastCall,
        Remote = RemoteMonitor,
        Individual = PrivateCall,
        DeviceGroup = GroupCall
    }
}
