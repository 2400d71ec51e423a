using System.Collections.Generic;
using BelneLin.Common;
using CylaVan.Objects;

namespace CylaVan.WebConsole
{
    /// <summary>The lists of changes the browser pulls (one queue each in UpdateManager).</summary>
    public enum UpdateObjectType
    {
        Device, MapPolygon, MapObject, TextMessage, DeviceGroup, LogicalGroup, Notification,
        RadioUser, JobTicket, RegisteredClient, PolicyTimer, PolicyUserActivity, Disconnected
    }

    /// <summary>One queued change (UpdateObject&lt;T&gt;).</summary>
    public interface IUpdateObject
    {
    }

    /// <summary>The queue of changes of one list, sent to the browser under Name.</summary>
    public interface IUpdateCommands
    {
        string Name { get; }
        void ValueChanged(ChangeAction action, ISerializableObjectExt obj, IndividualServerManager manager);
        IEnumerable<IUpdateObject> GetAll();
        void Clear();
    }
}
