/*
 * Keeps the client-side object collections in step with the server. Load builds one processor per
 * object kind enabled in the loading options; each pairs a collection with a server load call and,
 * usually, a change event of the connected client found by name through reflection. The processors
 * fill their collections in the order they were added, through loadObjectsPattern, and are then
 * subscribed so that server change events reach objectChangedPattern or a kind-specific override
 * that adds, updates, removes or reloads entries. Change handlers do their work through
 * SyncManager, and several of them raise this manager's events so views can refresh device text,
 * alarm state and GPS state. Workflow statuses and commands, plus device-to-beacon locations, are
 * shared state that the device processor and the command queries read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CylaVan.Objects.Beacons;
using CylaVan.Objects.Event_args;
using CylaVan.Objects.Map;
using CylaVan.Objects.RequestToTalk;
using CylaVan.Objects.Authorization;
using CylaVan.Objects.CrossPatch;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Email;
using CylaVan.Objects.Modbus;
using CylaVan.Objects.Sip;
using CylaVan.Objects.PublicAnnouncement;
using CylaVan.Objects.SCADA;
using CylaVan.Objects.SerialPort;
using CylaVan.Objects.Sms;
using CylaVan.Objects.Telemetry;
using CylaVan.Objects.IpCameras;
using CylaVan.Objects.Swift;
using CylaVan.Objects.TextMessages;
using CylaVan.Objects.Tags;
using CylaVan.Objects.Users;
using CylaVan.Objects.Voice;
using CylaVan.Objects.Alarms;
using CylaVan.Objects.Routes;
using CylaVan.Objects.Triggers;
using CylaVan.Objects.Policies;
using CylaVan.Objects.Policies.UserActivity;
using CylaVan.Objects.Profiles.EmailProfiles;
using CylaVan.Objects.Profiles.SmsProfiles;
using CylaVan.Objects.Profiles.MobileClientProfiles;
using CylaVan.Objects.Profiles.TeltonikaProfiles;
using CylaVan.Objects.ExternalConnections;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.JobTickets;
using CylaVan.Objects.Location;
using CylaVan.Objects.Messages;
using CylaVan.Objects.RadioStatus;
using CylaVan.Objects.SheduledTasks;
using CylaVan.DeviceWorkflow;
using static GALVETIX.Logger.Settings;
using BelneLin.Common;
using CylaVan.Objects.CustomFields;

namespace CylaVan.Objects
{
    /// <summary>
    /// Holds the processor list and the shared collection provider. Load must have run with a
    /// connected Client before GetDeviceCommands is called, because the workflow cache is created
    /// there.
    /// </summary>
    public class ClientManager
    {
        /// <summary>
        /// Created anew on every Load and cleared each time loadWorkflowFromServer succeeds;
        /// GetDeviceCommands reads device commands through it.
        /// </summary>
        private WorkflowCache m_workflowCache;

        /// <summary>
        /// Backing field for CollectionProvider, which creates an empty provider the first time it
        /// is read while this field is null.
        /// </summary>
        private ClientCollectionProvider m_collectionProvider;

        /// <summary>
        /// Contract every processor keeps. Load first calls Load on all processors in list order
        /// and only then Subscribe, so change events cannot arrive while collections are still
        /// being filled.
        /// </summary>
        private interface IObjectProcessor
        {
            void Load();

            void Subscribe();

            void Unsubscribe();
        }

        /// <summary>
        /// Generic processor for one collection keyed by IDENT. It loads through loadFunc, filters
        /// with AllowAdd, and routes the client event described by eventInfo to
        /// objectChangedPattern. Subclasses override Load or changed for kinds that need extra
        /// handling.
        /// </summary>
        private class ObjectBaseProcessor<IDENT, T> : IObjectProcessor
            where T : class, IObjectBase<IDENT>
        {
            public IObjectCollectionBase<IDENT, T> Collection { get; private set; }

            public ClientManager ClientManager { get; private set; }

            /// <summary>
            /// Server load call; subclasses also call it directly when they rebuild a collection
            /// outside loadObjectsPattern.
            /// </summary>
            protected System.Func<IEnumerable<T>> loadFunc;

            /// <summary>
            /// Optional filter, where null accepts everything. It is checked for each object on
            /// load and on every Add or Update change, and an Update that fails it removes the
            /// stored object.
            /// </summary>
            public Predicate<T> AllowAdd { get; private set; }

            public ObjectBaseProcessor(ClientManager clientManager, IObjectCollectionBase<IDENT, T> collection, System.Func<IEnumerable<T>> loadFunc, EventInfo changeEvent, Predicate<T> allowAdd = null)
            {
                Collection = collection;
                ClientManager = clientManager;
                this.loadFunc = loadFunc;
                eventInfo = changeEvent;
                AllowAdd = allowAdd;
            }

            public virtual void Load()
            {
                // The factory gives a fresh CreateObject instance, so a server object whose
                // runtime type differs from the collection's object type is copied into the
                // collection's own type before it is added.
                ClientManager.loadObjectsFromServerPattern(Collection, loadFunc, obj => Collection.CreateObject(), AllowAdd);
            }

            /// <summary>
            /// Null for kinds the client publishes no change event for, such as external
            /// connections or serial port configs. Subscribe and Unsubscribe then do nothing, and
            /// the collection changes only on the next Load.
            /// </summary>
            protected EventInfo eventInfo;

            public virtual void Subscribe()
            {
                // Unsubscribe is virtual, so a subclass that adds handlers of its own also has
                // them removed here first. Calling Subscribe twice therefore never attaches any
                // handler twice.
                Unsubscribe();

                if (eventInfo != null)
                {
                    // GetType returns the runtime type, so the changed override of a subclass is
                    // the one bound. CreateDelegate throws if the event's handler type does not
                    // match the changed signature.
                    var method = GetType().GetMethod("changed", BindingFlags.Instance | BindingFlags.NonPublic);
                    var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method);
                    var miAdd = eventInfo.GetAddMethod();
                    // The event's add accessor is invoked on the Client instance, which attaches
                    // the delegate just as += would.
                    miAdd.Invoke(ClientManager.Client, new object[] { handler });
                }
            }

            public virtual void Unsubscribe()
            {
                if (eventInfo != null)
                {
                    var method = GetType().GetMethod("changed", BindingFlags.Instance | BindingFlags.NonPublic);
                    // A new delegate bound to the same target and method compares equal to the one
                    // added in Subscribe, so the remove accessor detaches it without this
                    // processor keeping a reference.
                    var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method);
                    var miRemove = eventInfo.GetRemoveMethod();
                    miRemove.Invoke(ClientManager.Client, new object[] { handler });
                }
            }

            protected virtual void changed(object sender, IBindableCollectionEventArgs<IDENT, T> e)
            {
                // Load is passed as the reload action, so a ReloadAll event re-reads the whole
                // collection from the server.
                ClientManager.objectChangedPattern(Collection, e, Load, AllowAdd);
            }
        }

        private class AbstractObjectBaseProcessor<IDENT, T> : ObjectBaseProcessor<IDENT, T>
            where T : class, IObjectBase<IDENT>
        {
            public AbstractObjectBaseProcessor(ClientManager clientManager, IObjectCollectionBase<IDENT, T> collection, System.Func<IEnumerable<T>> loadFunc, EventInfo changeEvent, Predicate<T> allowAdd = null)
                : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            public override void Load()
            {
                // The factory returns the incoming object itself, so server objects of derived
                // types stay as they are instead of being copied into a base-type instance from
                // CreateObject. The processor's filter is applied on load.
                ClientManager.loadObjectsFromServerPattern(Collection, loadFunc, obj => (T)obj, AllowAdd, null);
            }

            /// <summary>
            /// Change events use the same identity factory as Load, so added or updated objects of
            /// derived types are stored as the event delivers them and not copied into
            /// CreateObject's type.
            /// </summary>
            protected override void changed(object sender, IBindableCollectionEventArgs<IDENT, T> e)
            {
                ClientManager.objectChangedPattern(Collection, e, Load, obj => (T)obj, AllowAdd);
            }
        }

        /// <summary>
        /// Shorthand for collections keyed by int whose items derive from ObjectBase; it adds
        /// nothing to the generic processor.
        /// </summary>
        private class ObjectBaseProcessor<T> : ObjectBaseProcessor<int, T>
            where T : ObjectBase
        {
            public ObjectBaseProcessor(ClientManager clientManager, IObjectCollectionBase<int, T> collection, System.Func<IEnumerable<T>> loadFunc, EventInfo changeEvent,
                Predicate<T> allowAdd = null)
                : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }
        }

        /// <summary>
        /// Used for the ScadaQueries collection. Besides the named change event, it also feeds the
        /// client's ScadaDeviceStateChanged event through the same change pattern, so device state
        /// reports update the same entries.
        /// </summary>
        private class RequestedScadaTagProcessor : ObjectBaseProcessor<int, RequestedScadaTag>
        {
            public RequestedScadaTagProcessor(ClientManager clientManager, IObjectCollectionBase<int, RequestedScadaTag> collection, System.Func<IEnumerable<RequestedScadaTag>> loadFunc, EventInfo changeEvent,
                Predicate<RequestedScadaTag> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            public override void Subscribe()
            {
                base.Subscribe();
                // Attached after base.Subscribe, whose call to the overridden Unsubscribe has
                // already detached any earlier copy of this handler.
                ClientManager.Client.ScadaDeviceStateChanged += Client_ScadaDeviceStateChanged;
            }

            public override void Unsubscribe()
            {
                base.Unsubscribe();
                ClientManager.Client.ScadaDeviceStateChanged -= Client_ScadaDeviceStateChanged;
            }

            private void Client_ScadaDeviceStateChanged(object sender, BindableCollectionEventArgs2<RequestedScadaTag> e)
            {
                // Handled exactly like a normal change event, including ReloadAll, which calls
                // this processor's Load.
                ClientManager.objectChangedPattern<int, RequestedScadaTag>(Collection, e, Load, AllowAdd);
            }
        }

        /// <summary>
        /// Beacon processor that also drops stale device-to-beacon registrations when a beacon's
        /// hardware ID changes.
        /// </summary>
        private class BeaconProcessor : ObjectBaseProcessor<int, Beacon>
        {
            public BeaconProcessor(ClientManager clientManager, IObjectCollectionBase<int, Beacon> collection, System.Func<IEnumerable<Beacon>> loadFunc, EventInfo changeEvent,
                Predicate<Beacon> allowAdd = null)
                : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            protected override void changed(object sender, IBindableCollectionEventArgs<int, Beacon> e)
            {
                // очищаем регистрации приемника если изменился hardware id
                if (e.Action == ChangeAction.Update)
                {
                    // The stored beacon is looked up before base.changed runs. Once the update is
                    // applied, the stored HardwareBeaconId equals the incoming one and the change
                    // could no longer be detected.
                    var beacon = ClientManager.CollectionProvider.Beacons.FindById(e.ChangedObject.ID);

                    if (beacon != null && beacon.HardwareBeaconId != e.ChangedObject.HardwareBeaconId)
                        ClientManager.CollectionProvider.DevicesBeaconLocationsCollection.ClearBeacon(beacon.ID);
                }

                base.changed(sender, e);
            }
        }

        private class CustomMapImagesProcessor : ObjectBaseProcessor<int, CustomImage>
        {
            public CustomMapImagesProcessor(ClientManager clientManager, IObjectCollectionBase<int, CustomImage> collection, System.Func<IEnumerable<CustomImage>> loadFunc, EventInfo changeEvent,
                Predicate<CustomImage> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            /// <summary>
            /// CustomMapObjectImages and CustomDeviceImages both subscribe to the
            /// CustomMapObjectsChanged event, so each processor drops changes whose image type is
            /// not its own.
            /// </summary>
            protected override void changed(object sender, IBindableCollectionEventArgs<int, CustomImage> e)
            {
                // Only changes that carry an object are filtered. Changes with a null
                // ChangedObject, such as reload requests, reach base.changed in both image
                // processors.
                if (e.ChangedObject != null && e.ChangedObject.CustomImageType != CustomImageType.MapObject)
                    return;

                base.changed(sender, e);
            }
        }

        private class CustomDeviceImagesProcessor : ObjectBaseProcessor<int, CustomImage>
        {
            public CustomDeviceImagesProcessor(ClientManager clientManager, IObjectCollectionBase<int, CustomImage> collection, System.Func<IEnumerable<CustomImage>> loadFunc, EventInfo changeEvent,
                Predicate<CustomImage> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            protected override void changed(object sender, IBindableCollectionEventArgs<int, CustomImage> e)
            {
                // The same filter as the map image processor, but it keeps only Radio images for
                // the device image collection.
                if (e.ChangedObject != null && e.ChangedObject.CustomImageType != CustomImageType.Radio)
                    return;

                base.changed(sender, e);
            }
        }

        /// <summary>
        /// Notification messages are kept newest first and matched by NotifyID when they have no
        /// server ID, so this processor replaces the generic change pattern.
        /// </summary>
        private class NotifyMessagesProcessor : ObjectBaseProcessor<long, NotifyMessage>
        {
            public NotifyMessagesProcessor(ClientManager clientManager, IObjectCollectionBase<long, NotifyMessage> collection, System.Func<IEnumerable<NotifyMessage>> loadFunc, EventInfo changeEvent,
                Predicate<NotifyMessage> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            protected override void changed(object sender, IBindableCollectionEventArgs<long, NotifyMessage> e)
            {
                // All collection work runs through SyncManager, like the generic pattern, so it is
                // serialized with the other change handlers.
                SyncManager.ExecuteSync(() =>
                {
                    var changedObject = e.ChangedObject;
                    var objectType = Collection.GetObjectType();

                    // A message whose runtime type differs from the collection's type is copied
                    // into a CreateObject instance. If CreateObject returns the incoming object
                    // itself, it is used as it is.
                    if (changedObject != null && changedObject.GetType() != objectType)
                    {
                        var newObj = Collection.CreateObject();

                        if (!ReferenceEquals(e.ChangedObject, newObj))
                        {
                            newObj.Update(changedObject);
                            changedObject = newObj;
                        }
                    }
                    switch (e.Action)
                    {
                        case ChangeAction.Add:
                            changedObject.Client = ClientManager.Client;
                            // Inserting at index 0 keeps the newest message first. No filter is
                            // applied here and AllowAdd is ignored.
                            Collection.Insert(0, changedObject);
                            break;
                        case ChangeAction.Update:
                            NotifyMessage obj = null;

                            // Messages with a positive ID are found by ID. Others are matched by
                            // NotifyID with a linear scan that stops at the first match.
                            if (changedObject.ID > 0)
                                obj = Collection.FindById(changedObject.ID);
                            else
                            {
                                foreach (var item in Collection)
                                {
                                    if (item.NotifyID.Equals(changedObject.NotifyID))
                                    {
                                        obj = item;
                                        break;
                                    }
                                }
                            }

                            // An update for a message that is not yet held is inserted at the
                            // front, as an Add would be.
                            if (obj == null)
                            {
                                changedObject.Client = ClientManager.Client;
                                Collection.Insert(0, changedObject);
                            }
                            else
                            {
                                // BeginUpdate and EndUpdate bracket the copy so the whole update
                                // is applied as one change.
                                obj.BeginUpdate();
                                obj.Update(changedObject);
                                obj.EndUpdate();
                            }

                            break;
                        case ChangeAction.ReloadAll:
                            // A reload replaces the collection with loadFunc's result as it is,
                            // without the type conversion, Client assignment or filter that
                            // loadObjectsPattern applies. Remove and ReloadAllEx have no case here
                            // and change nothing.
                            var messages = loadFunc();
                            Collection.BeginMuchChanges();
                            try
                            {
                                Collection.Clear();
                                foreach (var message in messages)
                                    Collection.Add(message);
                            }
                            finally
                            {
                                Collection.EndMuchChanges();
                            }
                            break;
                    }
                }, false);
            }
        }

        /// <summary>
        /// Same handling as notification messages, except that updates are matched only by
        /// NotifyID.
        /// </summary>
        private class NotifyChangeStatusMessagesProcessor : ObjectBaseProcessor<long, NotifyChangeStatusMessage>
        {
            public NotifyChangeStatusMessagesProcessor(ClientManager clientManager, IObjectCollectionBase<long, NotifyChangeStatusMessage> collection, Func<IEnumerable<NotifyChangeStatusMessage>> loadFunc, EventInfo changeEvent,
                Predicate<NotifyChangeStatusMessage> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            protected override void changed(object sender, IBindableCollectionEventArgs<long, NotifyChangeStatusMessage> e)
            {
                SyncManager.ExecuteSync(() =>
                {
                    var changedObject = e.ChangedObject;
                    var objectType = Collection.GetObjectType();

                    if (changedObject != null && changedObject.GetType() != objectType)
                    {
                        var newObj = Collection.CreateObject();

                        if (!ReferenceEquals(e.ChangedObject, newObj))
                        {
                            newObj.Update(changedObject);
                            changedObject = newObj;
                        }
                    }
                    switch (e.Action)
                    {
                        case ChangeAction.Add:
                            changedObject.Client = ClientManager.Client;
                            Collection.Insert(0, changedObject);
                            break;
                        case ChangeAction.Update:
                            // An update with no matching NotifyID is dropped rather than inserted;
                            // only the first match is updated.
                            for (int i = 0; i < Collection.Count; i++)
                            {
                                if (Collection[i].NotifyID.Equals(changedObject.NotifyID))
                                {
                                    var message = Collection[i];
                                    message.BeginUpdate();
                                    message.Update(changedObject);
                                    message.EndUpdate();
                                    break;
                                }
                            }
                            break;
                        case ChangeAction.ReloadAll:
                            // As for notification messages, a reload puts the loaded objects into
                            // the collection without conversion or Client assignment.
                            var messages = loadFunc();
                            Collection.BeginMuchChanges();
                            try
                            {
                                Collection.Clear();
                                foreach (var message in messages)
                                    Collection.Add(message);
                            }
                            finally
                            {
                                Collection.EndMuchChanges();
                            }
                            break;
                    }
                }, false);
            }
        }

        /// <summary>
        /// The active-list collection also carries a DropList object. Loaded lists with ID 0 feed
        /// that drop list and are not added as ordinary entries.
        /// </summary>
        private class DeviceActiveListsProcessor : ObjectBaseProcessor<DeviceActiveList>
        {
            public DeviceActiveListsProcessor(ClientManager clientManager, DeviceActiveListCollection collection, System.Func<IEnumerable<DeviceActiveList>> loadFunc, EventInfo changeEvent,
                Predicate<DeviceActiveList> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            private DeviceActiveListCollection CollectionEx
            {
                get { return Collection as DeviceActiveListCollection; }
            }

            public override void Load()
            {
                // The supplied function replaces loadFunc for this load only, so the drop list is
                // rebuilt inside it before the collection is cleared and refilled.
                ClientManager.loadObjectsFromServerPattern(Collection, () =>
                {
                    // поскольку в метод передается не перегруженный метод Load, 
                    // а загрузка из тега Collection,
                    // то необходимо вручную обновить Drop List
                    var objectsToAdd = CollectionEx.ToList();
                    var dropList = CollectionEx.DropList;
                    // Only entries with ID 0 already in the collection are kept across the reload.
                    // For example, current IDs 0, 4 and 9 leave just the 0 entry, and the server's
                    // lists are then appended after it.
                    objectsToAdd.RemoveAll(l => l.ID != 0);
                    dropList.Items.Clear();

                    foreach (var list in loadFunc())
                    {
                        // A loaded list with ID 0 updates the drop list in place; every other list
                        // is returned for the collection.
                        if (list.ID == 0)
                            dropList.Update(list);
                        else
                            objectsToAdd.Add(list);
                    }

                    // The two-argument load overload uses CreateObject as its factory, so the
                    // returned lists are converted to the collection's type when needed.
                    return objectsToAdd;
                });
            }
        }

        private class CustomFieldValuesProcessor : ObjectBaseProcessor<CustomFieldValue>
        {
            public CustomFieldValuesProcessor(ClientManager clientManager, IObjectCollectionBase<int, CustomFieldValue> collection,
                                                    System.Func<IEnumerable<CustomFieldValue>> loadFunc, System.Reflection.EventInfo changeEvent,
                                                        Predicate<CustomFieldValue> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            /// <summary>
            /// After the value is stored, device views that show custom fields are told to rebuild
            /// their text.
            /// </summary>
            protected override void changed(object sender, IBindableCollectionEventArgs<int, CustomFieldValue> e)
            {
                // base.changed applies the change first, so listeners of ResetDeviceDisplayText
                // see the new value.
                base.changed(sender, e);

                SyncManager.ExecuteSync(() => {
                    // A change with an object notifies one device when the value targets a device.
                    // A ReloadAllEx batch notifies all the devices it touched in one event.
                    if (e.ChangedObject != null && e.ChangedObject.Target.Type == ObjectType.Device)
                    {
                        ClientManager.ResetDeviceDisplayText?.Invoke(this, new ResetDeviceDisplayTextEventArgs(e.ChangedObject.Target.ID));
                    }
                    else if (e.Action == ChangeAction.ReloadAllEx)
                    {
                        // GroupBy with Select(Key) yields each device ID once. Changes for devices
                        // 3, 3 and 7 give the list 3, 7.
                        var devicesChanged = e.Changes
                                                .Where(d => d.ChangedObject.Target.Type == ObjectType.Device)
                                                    .GroupBy(d => d.ChangedObject.Target.ID)
                                                        .Select(s => s.Key);

                        ClientManager.ResetDeviceDisplayText?.Invoke(this, new ResetDeviceDisplayTextEventArgs(devicesChanged));
                    }
                }, false);
            }
        }

        private class RadioUsersProcessor : ObjectBaseProcessor<RadioUser>
        {
            public RadioUsersProcessor(ClientManager clientManager, IObjectCollectionBase<int, RadioUser> collection, Func<IEnumerable<RadioUser>> loadFunc, EventInfo changeEvent,
                        Predicate<RadioUser> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            /// <summary>
            /// When a radio user changes, the device bound to that user rebuilds its display text.
            /// </summary>
            protected override void changed(object sender, IBindableCollectionEventArgs<int, RadioUser> e)
            {
                base.changed(sender, e);

                // This runs asynchronously, after base.changed has queued the collection update.
                SyncManager.ExecuteAsync(() =>
                {
                    if (e.ChangedObject != null && e.Action == ChangeAction.Update)
                    {
                        // Find returns only the first device whose RadioUserId matches, so only
                        // that device is notified.
                        Device device = ClientManager.CollectionProvider.Devices.Find(d => d.RadioUserId == e.ChangedObject.ID);
                        if (device != null)
                        {
                            ClientManager.ResetDeviceDisplayText?.Invoke(ClientManager, new ResetDeviceDisplayTextEventArgs(device.ID));
                        }
                    }
                });
            }
        }

        private class TeltonikaSlaveDevicesProcessor : ObjectBaseProcessor<Device>
        {
            public TeltonikaSlaveDevicesProcessor(ClientManager clientManager, IObjectCollectionBase<int, Device> collection, Func<IEnumerable<Device>> loadFunc, EventInfo changeEvent,
                        Predicate<Device> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            /// <summary>
            /// A slave device's master is refreshed after the slave is updated, so the master's
            /// view reflects its slaves.
            /// </summary>
            protected override void changed(object sender, IBindableCollectionEventArgs<int, Device> e)
            {
                base.changed(sender, e);

                SyncManager.ExecuteAsync(() =>
                {
                    if (e.ChangedObject != null && e.Action == ChangeAction.Update)
                    {
                        Device device = ClientManager.CollectionProvider.TeltonikaSlaveDevices.FindById(e.ChangedObject.ID);
                        // Both the found slave and its master may be null; in either case nothing
                        // is refreshed.
                        device?.MasterDevice?.Update();
                    }
                });
            }
        }

        /// <summary>
        /// Processors built by the last Load, in creation order. That order is both the load order
        /// and the subscribe order.
        /// </summary>
        private List<IObjectProcessor> m_processors = new List<IObjectProcessor>();

        /// <summary>
        /// Processor for registered devices. Alongside the generic change event, it takes state,
        /// telemetry and GPS pushes, filters alarm and user-activity statuses per user, and keeps
        /// beacon locations, routes and active policies consistent when a device is removed.
        /// </summary>
        private class DeviceProcessor : ObjectBaseProcessor<Device>
        {
            public DeviceProcessor(ClientManager clientManager, IObjectCollectionBase<int, Device> collection, Func<IEnumerable<Device>> loadFunc, EventInfo changeEvent,
                        Predicate<Device> allowAdd = null) : base(clientManager, collection, loadFunc, changeEvent, allowAdd)
            { }

            public override void Load()
            {
                // beforeAddUpdateDevice runs on every loaded device before it is added, so status
                // filtering applies from the first load. This processor is added last in Load
                // because that filtering reads policies, active policies, logical groups and
                // workflow statuses, which must be loaded first.
                ClientManager.loadObjectsFromServerPattern(ClientManager.CollectionProvider.Devices, loadFunc, beforeAddUpdateDevice);
            }

            public override void Subscribe()
            {
                // base.Subscribe calls this class's Unsubscribe, so the three device handlers are
                // detached before they are attached again.
                base.Subscribe();

                ClientManager.Client.DeviceStateChanged += client_DeviceStateChanged;
                ClientManager.Client.DeviceTelemetryChanged += Client_DeviceTelemetryChanged;
                ClientManager.Client.DeviceLocationChanged += Client_DeviceLocationChanged;
            }

            public override void Unsubscribe()
            {
                base.Unsubscribe();

                ClientManager.Client.DeviceStateChanged -= client_DeviceStateChanged;
                ClientManager.Client.DeviceTelemetryChanged -= Client_DeviceTelemetryChanged;
                ClientManager.Client.DeviceLocationChanged -= Client_DeviceLocationChanged;
            }

            private void Client_DeviceLocationChanged(object sender, DeviceLocationChangedEventArgs e)
            {
                // GPS pushes are applied asynchronously; any exception is logged and the rest of
                // that batch is skipped.
                SyncManager.ExecuteAsync(() =>
                {
                    try
                    {
                        foreach (var gps in e.GPSData)
                        {
                            // Each GPS record is looked up among registered devices first and then
                            // among slave devices; a record for an unknown device is ignored.
                            Device device = ClientManager.CollectionProvider.Devices.FindById(gps.DeviceID) ??
                                                ClientManager.CollectionProvider.TeltonikaSlaveDevices.FindById(gps.DeviceID);
                            if (device != null)
                            {
                                // Emptiness is read before Update overwrites it, so the choice of
                                // event below compares the old and new state.
                                var isAnyInfoEmptyPrev = device.GPSInfo.IsEmpty;

                                device.GPSInfo.Update(gps);

                                var eventArg = new DeviceGpsExistingEventArgs(device.ID, !gps.IsEmpty);
                                // When emptiness flips, DeviceGpsExistingChanged is raised;
                                // otherwise DeviceGpsEmptyChanged is raised. For example, a device
                                // with empty GPS that receives a fix raises
                                // DeviceGpsExistingChanged with true.
                                if (isAnyInfoEmptyPrev != gps.IsEmpty)
                                {
                                    ClientManager.DeviceGpsExistingChanged?.Invoke(this, eventArg);
                                }
                                else
                                {
                                    ClientManager.DeviceGpsEmptyChanged?.Invoke(this, eventArg);
                                }
                            }
                        }
                    }
                    catch(Exception exc)
                    {
                        GALVETIX.Logger.Settings.Logger.WriteLog(exc);
                    }
                });
            }

            private void Client_DeviceTelemetryChanged(object sender, DeviceTelemetryChangedEventArgs e)
            {
                SyncManager.ExecuteAsync(() =>
                {
                    try
                    {
                        // Telemetry is applied only to registered devices; slave and unregistered
                        // devices are not looked up here.
                        Device device = ClientManager.CollectionProvider.Devices.FindById(e.DeviceId);
                        if (device != null)
                        {
                            // The bracket makes the telemetry copy and the timestamp one device
                            // change. EndUpdate runs even if the copy throws.
                            device.BeginUpdate();
                            try
                            {
                                device.TLMInfo.Update(e.State);
                                device.TLMInfo.LastUpdateDate = GALVETIX.Time.DateTimeEx.Now;
                            }
                            finally
                            {
                                device.EndUpdate();
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        GALVETIX.Logger.Settings.Logger.WriteLog(exc);
                    }

                });
            }

            private void client_DeviceStateChanged(object sender, DeviceStateChangedEventArgs e)
            {
                SyncManager.ExecuteAsync(() =>
                    {
                        try
                        {
                            // IDs of the devices actually changed, collected so one
                            // ResetDeviceDisplayText event covers the whole batch.
                            var ids = new List<int>();
                            foreach (var stateInfo in e.Infos)
                            {
                                Device device = null;

                                // Positive IDs are registered or slave devices, and negative IDs
                                // are unregistered devices. A zero ID matches nothing and is
                                // skipped.
                                if (stateInfo.DeviceId > 0)
                                {
                                    device = ClientManager.CollectionProvider.Devices.FindById(stateInfo.DeviceId) ??
                                                    ClientManager.CollectionProvider.TeltonikaSlaveDevices.FindById(stateInfo.DeviceId);
                                }
                                else if (stateInfo.DeviceId < 0)
                                {
                                    device = ClientManager.CollectionProvider.UnregisteredDevices.FindById(stateInfo.DeviceId);
                                }

                                // A state that already equals the device is skipped, so unchanged
                                // reports add no ID and raise no event.
                                if (device != null && !stateInfo.Equals(device))
                                {
                                    // возможно такое, что одновременно быстро приходят данные по трекеру
                                    // последнее появление и состояние
                                    // тогда нужно обновить устройство с блокировкой, чтобы не создавать событий

                                    device.BeginUpdate();
                                    try
                                    {
                                        stateInfo.Apply(device);
                                        ids.Add(device.ID);
                                    }
                                    finally
                                    {
                                        device.EndUpdate();
                                    }

                                    // A slave's master is refreshed after EndUpdate, so it sees
                                    // the slave's new state.
                                    if (device.IsSlave)
                                    {
                                        device.MasterDevice?.Update();
                                    }
                                }
                            }

                            // No event is raised when nothing changed; otherwise one event lists
                            // every changed device.
                            if (ids.Any())
                            {
                                ClientManager.ResetDeviceDisplayText?.Invoke(ClientManager, new ResetDeviceDisplayTextEventArgs(ids));
                            }
                        }
                        catch (Exception exc)
                        {
                            GALVETIX.Logger.Settings.Logger.WriteLog(exc);
                        }
                    });
            }

            protected override void changed(object sender, IBindableCollectionEventArgs<int, Device> evt)
            {
                // The lambda is assigned to a variable declared beforehand so that its body can
                // call itself for each change in a ReloadAllEx batch.
                Action<IBindableCollectionEventArgs<int, Device>> process = null;

                process = (e) =>
                {
                    // Each call, nested ones included, has its own try/catch, so a failing change
                    // in a batch is logged and the remaining changes still run.
                    try
                    {
                        switch (e.Action)
                        {
                            case ChangeAction.Add:

                                // Added devices pass through applyAddDevice, which filters their
                                // statuses before insertion.
                                var deviceAdd = e.ChangedObject;

                                if (!testDeviceAvailable(deviceAdd))
                                    break;

                                applyAddDevice(deviceAdd);

                                break;
                            case ChangeAction.Remove:

                                var deviceRemove = ClientManager.CollectionProvider.Devices.FindById(e.ChangedObject.ID);

                                if (deviceRemove != null)
                                {
                                    applyRemoveDevice(deviceRemove);
                                }

                                break;
                            case ChangeAction.Update:

                                // The stored device is looked up before the incoming data is
                                // applied, so a device not yet held is added rather than updated.
                                var deviceUpdate = ClientManager.CollectionProvider.Devices.FindById(e.ChangedObject.ID);

                                if (testDeviceAvailable(e.ChangedObject))
                                {
                                    if (deviceUpdate == null)
                                        applyAddDevice(e.ChangedObject);
                                    else
                                    {
                                        // Statuses on the incoming copy are filtered before Update
                                        // copies them, so rejected alarm or activity statuses
                                        // never reach the stored device.
                                        beforeAddUpdateDevice(e.ChangedObject);
                                        // The alarm flag and GPS emptiness are read before Update
                                        // overwrites the stored device; each is compared with the
                                        // incoming copy.
                                        var testIsAlarmChanged = deviceUpdate.IsAlarm != e.ChangedObject.IsAlarm;
                                        var isAnyInfoEmptyPrev = deviceUpdate.GPSInfo.IsEmpty;
                                        var isAnyInfoEmptyChanged = isAnyInfoEmptyPrev != e.ChangedObject.GPSInfo.IsEmpty;
                                        deviceUpdate.Update(e.ChangedObject);

                                        if (testIsAlarmChanged)
                                        {
                                            ClientManager.DeviceAlarmChanged?.Invoke(this, new DeviceAlarmChangedEventArgs(deviceUpdate.ID, deviceUpdate.IsAlarm));

                                            // When the alarm state changes, the beacon where the
                                            // device currently is gets refreshed, so its display
                                            // follows the alarm. A beacon ID of 0 means the device
                                            // is at no beacon.
                                            int beaconId = ClientManager.CollectionProvider.DevicesBeaconLocationsCollection.GetBeaconIdInternal(deviceUpdate.ID);
                                            if (beaconId != 0)
                                            {
                                                var beacon = ClientManager.CollectionProvider.Beacons.FindById(beaconId);
                                                
                                                beacon?.Update();
                                            }
                                        }

                                        // The same existing-versus-empty event choice as for GPS
                                        // pushes, computed after the update from the stored
                                        // device.
                                        var eventArg = new DeviceGpsExistingEventArgs(deviceUpdate.ID, !deviceUpdate.GPSInfo.IsEmpty);
                                        if (isAnyInfoEmptyChanged)
                                        {
                                            ClientManager.DeviceGpsExistingChanged?.Invoke(this, eventArg);
                                        }
                                        else
                                        {
                                            ClientManager.DeviceGpsEmptyChanged?.Invoke(this, eventArg);
                                        }
                                    }
                                }
                                else
                                {
                                    // A device that fails testDeviceAvailable is removed if it is
                                    // held; otherwise nothing happens.
                                    if (deviceUpdate != null)
                                        applyRemoveDevice(deviceUpdate);
                                }

                                break;
                            case ChangeAction.ReloadAll:

                                Load();

                                break;
                            case ChangeAction.ReloadAllEx:

                                // A batch without a change list is ignored. Otherwise its changes
                                // are applied inside one BeginSeveralChanges bracket so listeners
                                // get one grouped notification.
                                if (e.Changes == null)
                                    break;

                                ClientManager.CollectionProvider.Devices.BeginSeveralChanges();
                                try
                                {
                                    foreach (var change in e.Changes)
                                    {
                                        process?.Invoke(change);
                                    }
                                }
                                finally
                                {
                                    ClientManager.CollectionProvider.Devices.EndSeveralChanges();
                                }

                                break;
                        }
                    }
                    catch (Exception exception)
                    {
                        GALVETIX.Logger.Settings.Logger.WriteLog(exception);
                    }
                };

                // The whole change, nested batch entries included, runs through SyncManager as a
                // single call.
                SyncManager.ExecuteSync(() => process(evt), false);
            }

            /// <summary>
            /// Removes alarm and user-activity statuses the current user may not see, then makes
            /// sure the device carries a default user-activity status. It mutates the passed
            /// device; on updates that is the incoming copy.
            /// </summary>
            private void beforeAddUpdateDevice(Device device)
            {
                // device state

                if (device.IsAlarm &&
                    (!ClientManager.Client.User.TestPermission(Users.Permission.AllowAlarmReceive) ||
                    (ClientManager.Client.User.TestAllowedReceiveAlarm(EnableReceiveAlarmPermission.ReceiveAlarmTypes.OnlyOwn)) ||
                    (ClientManager.Client.User.TestAllowedReceiveAlarm(EnableReceiveAlarmPermission.ReceiveAlarmTypes.OnlyNotOwn))))
                {
                    // The statuses are copied to an array so that entries can be removed from
                    // device.Statuses during the loop.
                    var deviceStatusList = device.Statuses.ToArray();

                    foreach (DeviceStatus deviceStatus in deviceStatusList)
                    {
                        if (!deviceStatus.IsSignificantAlarm)
                        {
                            continue;
                        }

                        // A user without alarm-receive permission loses every significant alarm
                        // status.
                        if (!ClientManager.Client.User.TestPermission(Users.Permission.AllowAlarmReceive))
                        {
                            device.Statuses.Remove(deviceStatus);
                        }
                        else
                        {
                            // A PolicyId of 0 means the status names its policy, so the descriptor
                            // ID is derived from the status name.
                            var policyDescriptorId = deviceStatus.PolicyId != 0 ? deviceStatus.PolicyId : DeviceStatus.GetPolicyDescriptorId(deviceStatus.Name);
                            var policyInfo = ClientManager.CollectionProvider.ActivePolicies.Find(p => p.Policy.ID == policyDescriptorId, true)?.PolicyInfo as PolicyInfoDispatchingBase;

                            // A dispatching policy with a designated receiving user decides by
                            // TestAlarmReceiver. Without one, the OnlyOwn setting removes the
                            // status, while OnlyNotOwn keeps it.
                            if (policyInfo != null && policyInfo.UserReceivingAlarm != 0)
                            {
                                if (!policyInfo.TestAlarmReceiver(ClientManager.Client.User))
                                    device.Statuses.Remove(deviceStatus);
                            }
                            else if (ClientManager.Client.User.TestAllowedReceiveAlarm(EnableReceiveAlarmPermission.ReceiveAlarmTypes.OnlyOwn))
                                device.Statuses.Remove(deviceStatus);
                        }
                    }
                }

                // user activity list

                var activityPolicyDescriptor = ClientManager.CollectionProvider.Policies.Find(p => p.PolicyType == PolicyTypes.UserActivity &&
                                                                                                                                p.Active) as PolicyDescriptorUserActivity;

                // Without an active user-activity policy, the activity statuses are left as they
                // are.
                if (activityPolicyDescriptor == null)
                    return;

                foreach (var list in activityPolicyDescriptor.UserActivityLists)
                {
                    // проверяем наличие прав 
                    bool availableForUser = ClientManager.TestObjectAvailableForClient(list) || list.Default;

                    if (!availableForUser)
                    {
                        // Statuses named by the full ID of a list the user cannot use are removed.
                        // Lists marked Default count as usable for everyone.
                        string listFullId = list.GetFullId(activityPolicyDescriptor.ID);

                        foreach (var deviceStatus in device.Statuses.ToArray())
                        {
                            if (deviceStatus.Name == listFullId)
                            {
                                device.Statuses.Remove(deviceStatus);
                            }
                        }
                    }
                }

                // A device with no status whose name starts with UserActivity gets the workflow
                // status of the first default list.
                if (!device.Statuses.Exists(s => s.Name.StartsWith("UserActivity")))
                {
                    // если для устройства не найден статус дефолтного списка - добавляем его

                    // получаем список статусов от UserActivity

                    var activityStatuses = ClientManager.WorkflowStatuses.FindAll(s => s.Name.StartsWith("UserActivity"));

                    foreach (var activityStatus in activityStatuses)
                    {
                        // The list ID is the text after the last underscore. A status named
                        // UserActivity_5 gives listId 5, and it is added only if list 5 exists and
                        // is marked Default.
                        if (int.TryParse(activityStatus.Name.Split('_').Last(), out int listId))
                        {
                            var list = activityPolicyDescriptor.UserActivityLists.Find(l => l.ID == listId);
                            if (list != null && list.Default)
                            {
                                device.Statuses.Add(activityStatus);
                                break;
                            }
                        }
                    }
                }
            }

            private void applyAddDevice(Device device)
            {
                beforeAddUpdateDevice(device);

                var args = new BindableCollectionEventArgs2<Device>(device, ChangeAction.Add);
                // The add goes through the generic change pattern, so the device gets its Client
                // set and is skipped when the collection already contains it. No reload action is
                // passed because Add never uses one.
                ClientManager.objectChangedPattern(ClientManager.CollectionProvider.Devices, args, null);
            }

            private void applyRemoveDevice(Device device)
            {
                // Removing a device also drops its beacon location, the routes whose RadioId is
                // this device, and its active policies.
                ClientManager.CollectionProvider.Devices.Remove(device);

                ClientManager.CollectionProvider.DevicesBeaconLocationsCollection.LoseBeacon(device.ID);

                ClientManager.CollectionProvider.Routes.RemoveAll(r => r.RadioId == device.ID);

                ClientManager.CollectionProvider.ActivePolicies.RemoveAll(r => r.DeviceID == device.ID);
            }

            private bool testDeviceAvailable(Device device)
            {
                return true;
            }
        }

        /// <summary>
        /// Keeps the voice channel and active call collections in step with the client's voice call
        /// state; it has no named change event and subscribes directly.
        /// </summary>
        private class VoiceStateProcessor : IObjectProcessor
        {
            public VoiceStateProcessor(ClientManager clientManager)
            {
                m_manager = clientManager;
            }

            private ClientManager m_manager;

            public void Load()
            {
                // Both collections are bracketed together and closed in finally, so listeners see
                // one change each even if loading throws.
                m_manager.CollectionProvider.VoiceChannels.BeginMuchChanges();
                m_manager.CollectionProvider.ActiveCalls.BeginMuchChanges();
                try
                {
                    // обновляем список голосовых каналов
                    m_manager.CollectionProvider.VoiceChannels.Clear();

                    // обновляем список активных вызовов
                    m_manager.CollectionProvider.ActiveCalls.Clear();

                    // загружаем состояние соединения
                    VoiceCallStateInfoEventArgs state = m_manager.Client.LoadVoiceCallStateFromServer();

                    // заполняем активные вызовы
                    foreach (var call in state.Calls)
                    {
                        // Only the Object of each state entry is added; the entry's Action is
                        // ignored during a full load.
                        m_manager.CollectionProvider.ActiveCalls.Add(call.Object);
                    }

                    // заполняем голосовые каналы
                    foreach (var channel in state.Channels)
                    {
                        m_manager.CollectionProvider.VoiceChannels.Add(channel.Object);
                    }
                }
                finally
                {
                    m_manager.CollectionProvider.VoiceChannels.EndMuchChanges();
                    m_manager.CollectionProvider.ActiveCalls.EndMuchChanges();
                }
            }

            public void Subscribe()
            {
                m_manager.Client.VoiceCallStateChanged += client_VoiceCallStateChanged;
            }

            public void Unsubscribe()
            {
                m_manager.Client.VoiceCallStateChanged -= client_VoiceCallStateChanged;
            }

            private void client_VoiceCallStateChanged(object sender, VoiceCallStateInfoEventArgs e)
            {
                // Call and channel updates run through SyncManager inside one BeginSeveralChanges
                // bracket per collection.
                SyncManager.ExecuteSync(() =>
                {
                    m_manager.CollectionProvider.VoiceChannels.BeginSeveralChanges();
                    m_manager.CollectionProvider.ActiveCalls.BeginSeveralChanges();
                    try
                    {
                        foreach (var c in e.Calls)
                        {
                            // A known call takes the incoming data first, so a removal also clears
                            // the latest state.
                            CallInfo call = m_manager.CollectionProvider.ActiveCalls.FindById(c.Object.ID);
                            if (call != null)
                            {
                                call.Update(c.Object);
                            }

                            if (c.Action == ChangeAction.Remove)
                            {
                                // удаляем данные из каналов при удалении вызова
                                // но сначала этот вызов там надо найти
                                if (call != null)
                                {
                                    // A call that is not yet Closed is cleared before it is
                                    // removed from the active calls.
                                    if (call.State != CallStates.Closed)
                                        call.Clear();
                                    m_manager.CollectionProvider.ActiveCalls.Remove(call);
                                }
                                else
                                {
                                    // A removal for a call this client never held still raises a
                                    // remove event with the incoming object, so listeners hear
                                    // about it.
                                    if (c.Object.State != CallStates.Closed)
                                        c.Object.Clear();
                                    m_manager.CollectionProvider.ActiveCalls.RaiseRemoveEvent(c.Object);
                                }
                            }
                            else
                            {
                                // Other actions add an unknown call, or call the parameterless
                                // Update on a known call that has already taken the new data.
                                if (call == null)
                                {
                                    m_manager.CollectionProvider.ActiveCalls.Add(c.Object);
                                }
                                else
                                {
                                    call.Update();
                                }
                            }
                        }

                        foreach (var channel in e.Channels)
                        {
                            CallChannelInfo c = m_manager.CollectionProvider.VoiceChannels.FindById(channel.Object.ID);
                            if (c != null)
                            {
                                c.Update(channel.Object);
                            }

                            // A channel is removed on a Remove action, and also when it is not
                            // static and no longer active.
                            if (channel.Action == ChangeAction.Remove || (channel.Object.IsStatic == false && channel.Object.Active == false))
                            {
                                if (c != null)
                                {
                                    // Active is set to false before removal so that the removed
                                    // channel no longer reports itself as active.
                                    if (c.Active)
                                        c.Active = false;
                                    m_manager.CollectionProvider.VoiceChannels.Remove(c);
                                }
                            }
                            else
                            {
                                if (c == null)
                                {
                                    m_manager.CollectionProvider.VoiceChannels.Add(channel.Object);
                                }
                                else
                                {
                                    c.Update();
                                }
                            }
                        }
                    }
                    finally
                    {
                        m_manager.CollectionProvider.VoiceChannels.EndSeveralChanges();
                        m_manager.CollectionProvider.ActiveCalls.EndSeveralChanges();
                    }
                }, false);
            }
        }

        /// <summary>
        /// The setter lets a caller supply its own provider; otherwise one is created on first
        /// read.
        /// </summary>
        public ClientCollectionProvider CollectionProvider
        {
            get { return m_collectionProvider ?? (m_collectionProvider = new ClientCollectionProvider()); }
            set { m_collectionProvider = value; }
        }

        private List<DeviceStatus> m_workflowStatuses;
        /// <summary>
        /// The first read fetches statuses from the Client; loadWorkflowFromServer replaces them on
        /// each Load and on each workflow change.
        /// </summary>
        public List<DeviceStatus> WorkflowStatuses
        {
            get
            {
                return m_workflowStatuses ?? (m_workflowStatuses = Client.GetAllWorkflowStatuses());
            }
        }

        public IClient Client
        {
            get;
            set;
        }

        /// <summary>
        /// Clears everything, builds the processors enabled in loadingObjects, loads them in order,
        /// then subscribes. Calling it again starts over from empty collections.
        /// </summary>
        public void Load(DefaultLoadingObjects loadingObjects = null)
        {
            // Nothing is torn down when the Client is missing or disconnected; the exception is
            // thrown before any state changes.
            if (Client == null || !Client.IsConnected)
                throw new Exception("Client is not connected to RalreNex Server");

            // The cache must exist before loadWorkflowFromServer runs below, because that method
            // clears it.
            m_workflowCache = new WorkflowCache(this);

            // A null argument means the default loading options.
            if (loadingObjects == null)
                loadingObjects = new DefaultLoadingObjects();

            // Processors from the previous Load are detached before the list is cleared, so their
            // handlers stop receiving client events.
            unsubscribe();
            m_processors.Clear();
            CollectionProvider.Clear();

            var type = Client.GetType();

            // The manager is set on the current collection; loadDevicesBeaconLocations below
            // replaces that collection with the server's and sets the manager again.
            CollectionProvider.DevicesBeaconLocationsCollection.ClientManager = this;

            if (loadingObjects.LoadObjectLocations)
                m_processors.Add(new ObjectBaseProcessor<ObjectLocation>(this, CollectionProvider.ObjectLocations, Client.LoadObjectLocationsFromServer, type.GetEvent("ObjectLocationChanged")));

            if (loadingObjects.LoadBeacons)
                m_processors.Add(new BeaconProcessor(this, CollectionProvider.Beacons, Client.LoadBeaconsFromServer, type.GetEvent("BeaconChanged")));

            if (loadingObjects.LoadBeaconMaps)
                m_processors.Add(new ObjectBaseProcessor<BeaconMap>(this, CollectionProvider.BeaconMaps, Client.LoadBeaconMapsFromServer, type.GetEvent("BeaconMapChanged")));

            if (loadingObjects.LoadJobTickets)
                m_processors.Add(new ObjectBaseProcessor<JobTicket>(this, CollectionProvider.JobTickets, Client.LoadJobTicketsFromServer, type.GetEvent("JobTicketChanged")));

            if (loadingObjects.LoadJobTicketTemplates)
                m_processors.Add(new ObjectBaseProcessor<JobTicketTemplate>(this, CollectionProvider.JobTicketTemplates, Client.LoadJobTicketTemplatesFromServer, type.GetEvent("JobTicketTemplateChanged")));

            if (loadingObjects.LoadJobStatusDescriptors)
                m_processors.Add(new ObjectBaseProcessor<JobStatusDescriptor>(this, CollectionProvider.JobStatusDescriptors, Client.LoadJobStatusDescriptorsFromServer, type.GetEvent("JobStatusDescriptorChanged")));

            if (loadingObjects.LoadCustomJobTicketFields)
                m_processors.Add(new ObjectBaseProcessor<CustomJobTicketField>(this, CollectionProvider.CustomJobTicketFields, Client.LoadCustomJobTicketFields, type.GetEvent("CustomJobTicketFieldChanged")));
            
            if (loadingObjects.LoadSwiftEventProfiles)
                m_processors.Add(new ObjectBaseProcessor<SwiftEventProfile>(this, CollectionProvider.SwiftEventProfiles, Client.LoadSwiftEventProfilesFromServer, type.GetEvent("SwiftEventProfileChanged")));

            if (loadingObjects.LoadSwiftConfigurations)
                m_processors.Add(new ObjectBaseProcessor<SwiftConfiguration>(this, CollectionProvider.SwiftConfigurations, Client.LoadSwiftConfigurationFromServer, type.GetEvent("SwiftConfigurationsChanged")));

            if (loadingObjects.LoadVirtualModbusDevices)
                m_processors.Add(new ObjectBaseProcessor<VirtualModbusDevice>(this, CollectionProvider.VirtualModbusDevices, Client.LoadVirtualModbusDevicesFromServer, type.GetEvent("VirtualModbusDeviceChanged")));

            if (loadingObjects.LoadModbusConfigurations)
                m_processors.Add(new ObjectBaseProcessor<ModbusConfig>(this, CollectionProvider.ModbusConfigurations, Client.LoadModbusConfigs, type.GetEvent("ModbusConfigChanged")));

            if (loadingObjects.LoadScadaQueries)
                m_processors.Add(new RequestedScadaTagProcessor(this, CollectionProvider.ScadaQueries, Client.LoadScadaQueries, type.GetEvent("RequestedScadaTagChanged")));

            if (loadingObjects.LoadCrossPatchSessions)
                m_processors.Add(new ObjectBaseProcessor<Guid, CrossPatchSession>(this, CollectionProvider.CrossPatchSessions, Client.LoadCrossPatchSessionsFromServer, type.GetEvent("CrossPatchSessionChanged")));

            if (loadingObjects.LoadCustomMapObjectImages)
                m_processors.Add(new CustomMapImagesProcessor(this, CollectionProvider.CustomMapObjectImages, Client.LoadCustomMapObjectsFromServer, type.GetEvent("CustomMapObjectsChanged")));

            // Both image processors subscribe to the same event and rely on their type filters to
            // separate map images from device images.
            if (loadingObjects.LoadCustomDeviceImages)
                m_processors.Add(new CustomDeviceImagesProcessor(this, CollectionProvider.CustomDeviceImages, Client.LoadCustomDeviceImagesFromServer, type.GetEvent("CustomMapObjectsChanged")));

            // No change event is passed, so these configs are loaded once per Load.
            if (loadingObjects.LoadExternalConnections)
                m_processors.Add(new ObjectBaseProcessor<Guid, ExternalConnectionConfig>(this, CollectionProvider.ExternalConnections, Client.LoadExternalConnections, null));
            
            if (loadingObjects.LoadSerialPortConfigs)
                m_processors.Add(new ObjectBaseProcessor<string, SerialPortConfig>(this, CollectionProvider.SerialPortConfigs, Client.LoadSerialPortsFromServer, null));

            if (loadingObjects.LoadNotifyMessages)
                m_processors.Add(new NotifyMessagesProcessor(this, CollectionProvider.NotifyMessages, Client.LoadNotifyMessagesFromServer, type.GetEvent("NotifyMessagesChanged")));

            if (loadingObjects.LoadNotifyChangeStatusMessages)
                m_processors.Add(new NotifyChangeStatusMessagesProcessor(this, CollectionProvider.NotifyChangeStatusMessages, Client.LoadNotifyChangeStatusMessages, type.GetEvent("NotifyChangeStatusMessagesChanged")));

            if (loadingObjects.LoadTags)
                m_processors.Add(new ObjectBaseProcessor<Tag>(this, CollectionProvider.Tags, Client.LoadTagsFromServer, type.GetEvent("TagCollectionChanged")));

            if (loadingObjects.LoadPLCConfigs)
                m_processors.Add(new ObjectBaseProcessor<PLCConfig>(this, CollectionProvider.PLCConfigs, Client.LoadPLCConfigs, type.GetEvent("PLCConfigChanged")));

            if (loadingObjects.LoadUnregisteredTags)
                m_processors.Add(new ObjectBaseProcessor<Tag>(this, CollectionProvider.UnregisteredTags, Client.LoadUnregisteredTagsFromServer, type.GetEvent("UnregisteredTagCollectionChanged")));

            if (loadingObjects.LoadTagSupervisors)
                m_processors.Add(new ObjectBaseProcessor<TagSupervisor>(this, CollectionProvider.TagSupervisors, Client.LoadTagSupervisorsFromServer, type.GetEvent("TagSupervisorCollectionChanged")));

            if (loadingObjects.LoadRfReaders)
                m_processors.Add(new ObjectBaseProcessor<RfReader>(this, CollectionProvider.RfReaders, Client.LoadRfReadersFromServer, type.GetEvent("RfReaderCollectionChanged")));

            if (loadingObjects.LoadMessageTemplates)
                m_processors.Add(new ObjectBaseProcessor<MessageTemplate>(this, CollectionProvider.MessageTemplates, Client.LoadMessageTemplatesFromServer, type.GetEvent("MessageTemplateChanged")));

            if (loadingObjects.LoadDeviceLists)
                m_processors.Add(new ObjectBaseProcessor<DeviceList>(this, CollectionProvider.DeviceLists, Client.LoadDeviceListsFromServer, type.GetEvent("DeviceListsChanged")));

            if (loadingObjects.LoadDeviceActiveLists)
                m_processors.Add(new DeviceActiveListsProcessor(this, CollectionProvider.DeviceActiveLists, Client.LoadDeviceActiveListsFromServer, type.GetEvent("DeviceActiveListsChanged")));

            if (loadingObjects.LoadEmailProfiles)
                m_processors.Add(new ObjectBaseProcessor<EmailProfile>(this, CollectionProvider.EmailProfiles, Client.LoadEmailProfilesFromServer, type.GetEvent("EmailProfileChanged")));

            if (loadingObjects.LoadEmailConfigs)
                m_processors.Add(new ObjectBaseProcessor<EmailConfig>(this, CollectionProvider.EmailConfigs, Client.LoadEmailConfigFromServer, null));

            if (loadingObjects.LoadSmsProfiles)
                m_processors.Add(new ObjectBaseProcessor<SmsProfile>(this, CollectionProvider.SmsProfiles, Client.LoadSmsProfilesFromServer, type.GetEvent("SmsProfileChanged")));

            if (loadingObjects.LoadSmsConfigs)
                m_processors.Add(new ObjectBaseProcessor<SmsConfig>(this, CollectionProvider.SmsConfigs, Client.LoadSmsConfigFromServer, null));            

            if (loadingObjects.LoadCrossPatchDescriptors)
                m_processors.Add(new ObjectBaseProcessor<CrossPatchDescriptor>(this, CollectionProvider.CrossPatchDescriptors, Client.LoadCrossPatchDescriptorsFromServer, type.GetEvent("CrossPatchDescriptorChanged")));

            if (loadingObjects.LoadScheduledTasks)
                m_processors.Add(new ObjectBaseProcessor<ScheduledTaskInfo>(this, CollectionProvider.ScheduledTasks, Client.LoadScheduledTasksFromServer, type.GetEvent("ScheduledTasksChanged")));

            if (loadingObjects.LoadUnregisteredBeacons)
                m_processors.Add(new ObjectBaseProcessor<Beacon>(this, CollectionProvider.UnregisteredBeacons, Client.LoadUnregisteredBeaconsFromServer, type.GetEvent("UnregisteredBeaconChanged")));

            if (loadingObjects.LoadIndoorLayerContainers)
                m_processors.Add(new ObjectBaseProcessor<IndoorLayerContainer>(this, CollectionProvider.IndoorLayerContainers, Client.LoadIndoorLayerContainers, type.GetEvent("IndoorLayerContainerChanged")));

            if (loadingObjects.LoadIndoorLayers)
                m_processors.Add(new ObjectBaseProcessor<IndoorLayer>(this, CollectionProvider.IndoorLayers, Client.LoadIndoorLayers, type.GetEvent("IndoorLayerChanged")));

            if (loadingObjects.LoadLogicalGroups)
                m_processors.Add(new ObjectBaseProcessor<LogicalGroup>(this, CollectionProvider.LogicalGroups, Client.LoadLogicalGroupsFromServer, type.GetEvent("LogicGroupsChanged")));

            // Routes are kept only when TestObjectAvailableForClient accepts them, both on load
            // and on change.
            if (loadingObjects.LoadRoutes)
                m_processors.Add(new ObjectBaseProcessor<Route>(this, CollectionProvider.Routes, Client.LoadRoutesFromServer, type.GetEvent("RouteChanged"),
                    obj => TestObjectAvailableForClient(obj)));

            if (loadingObjects.LoadDeviceGroups)
                m_processors.Add(new ObjectBaseProcessor<Devices.DeviceGroup>(this, CollectionProvider.DeviceGroups, Client.LoadGroupsFromServer, type.GetEvent("GroupsChanged")));

            // Policies are held as their derived descriptor types, which beforeAddUpdateDevice
            // relies on when it casts to the user-activity descriptor.
            if (loadingObjects.LoadPolicies)
                m_processors.Add(new AbstractObjectBaseProcessor<int, PolicyDescriptorBase>(this, CollectionProvider.Policies, Client.LoadPoliciesFromServer, type.GetEvent("PoliciesChanged")));

            if (loadingObjects.LoadUserGroups)
                m_processors.Add(new ObjectBaseProcessor<UserGroup>(this, CollectionProvider.UserGroups, Client.LoadUserGroupsFromServer, type.GetEvent("UserGroupsChanged"),
                    obj => obj != null && Client.User.TestUserGroupAvailableForRx(obj.ID)));

            if (loadingObjects.LoadCustomFields)
                m_processors.Add(new ObjectBaseProcessor<CustomField>(this, CollectionProvider.CustomFields, Client.LoadCustomFields, type.GetEvent("CustomFieldsChanged")));
            
            if (loadingObjects.LoadCustomFieldValues)
                m_processors.Add(new CustomFieldValuesProcessor(this, CollectionProvider.CustomFieldValues, Client.LoadCustomFieldValue, type.GetEvent("CustomFieldValueChanged")));

            if (loadingObjects.LoadGpsProfiles)
                m_processors.Add(new ObjectBaseProcessor<GPSProfile>(this, CollectionProvider.GpsProfiles, Client.LoadGpsProfilesFromServer, type.GetEvent("GpsProfilesChanged")));

            if (loadingObjects.LoadMobileClientProfiles)
                m_processors.Add(new ObjectBaseProcessor<MobileClientProfile>(this, CollectionProvider.MobileClientProfiles, Client.LoadMobileClientProfilesFromServer, type.GetEvent("MobileClientProfilesChanged")));
            
            if (loadingObjects.LoadTeltonikaProfiles)
                m_processors.Add(new ObjectBaseProcessor<TeltonikaProfile>(this, CollectionProvider.TeltonikaProfiles, Client.LoadTeltonikaProfilesFromServer, type.GetEvent("TeltonikaProfilesChanged")));

            if (loadingObjects.LoadTmsProfiles)
                m_processors.Add(new ObjectBaseProcessor<TMSProfile>(this, CollectionProvider.TmsProfiles, Client.LoadTmsProfilesFromServer, type.GetEvent("TmsProfilesChanged")));

            if (loadingObjects.LoadTlmProfiles)
                m_processors.Add(new ObjectBaseProcessor<TLMProfile>(this, CollectionProvider.TlmProfiles, Client.LoadTelemetryFromServer, type.GetEvent("TlmProfilesChanged")));

            if (loadingObjects.LoadSipProfiles)
                m_processors.Add(new ObjectBaseProcessor<SipProfile>(this, CollectionProvider.SipProfiles, Client.LoadSipProfilesFromServer, type.GetEvent("SipProfileChanged")));
            
            if (loadingObjects.LoadRadioStatusProfiles)
                m_processors.Add(new ObjectBaseProcessor<RadioStatusProfile>(this, CollectionProvider.RadioStatusProfiles, Client.LoadRadioStatusFromServer, type.GetEvent("RadioStatusProfilesChanged")));

            if (loadingObjects.LoadCameraConfigs)
                m_processors.Add(new ObjectBaseProcessor<IpCameraConfig>(this, CollectionProvider.CameraConfigs, Client.LoadIpCameras, type.GetEvent("IpCameraChanged")));

            if (loadingObjects.LoadUnregisteredDevices)
                m_processors.Add(new ObjectBaseProcessor<Device>(this, CollectionProvider.UnregisteredDevices, Client.LoadUnregisteredDevicesFromServer, type.GetEvent("UnregisteredDevicesChanged")));

            if (loadingObjects.LoadRadioUsers)
                m_processors.Add(new RadioUsersProcessor(this, CollectionProvider.RadioUsers, Client.LoadRadioUsersFromServer, type.GetEvent("RadioUsersChanged")));
            
            if (loadingObjects.LoadTriggers)
                m_processors.Add(new ObjectBaseProcessor<CylaVan.Objects.Triggers.Trigger.TriggerInfo>(this, CollectionProvider.Triggers, Client.LoadTriggers, type.GetEvent("TriggerChanged")));

            if (loadingObjects.LoadPhoneUsers)
                m_processors.Add(new ObjectBaseProcessor<SipContact>(this, CollectionProvider.PhoneUsers, Client.LoadPhoneUsersFromServer, type.GetEvent("PhoneUserChanged")));

            if (loadingObjects.LoadPhoneContacts)
                m_processors.Add(new ObjectBaseProcessor<PhoneContact>(this, CollectionProvider.PhoneContacts, Client.LoadPhoneContactsFromServer, type.GetEvent("PhoneContactChanged")));

            if (loadingObjects.LoadPhoneRedirects)
                m_processors.Add(new ObjectBaseProcessor<SipRedirect>(this, CollectionProvider.PhoneRedirects, Client.LoadPhoneRedirectsFromServer, type.GetEvent("PhoneRedirectChanged")));

            if (loadingObjects.LoadSystemScadaTags)
                m_processors.Add(new ObjectBaseProcessor<SystemScadaTag>(this, CollectionProvider.SystemScadaTags, Client.LoadSystemScadaTags, type.GetEvent("SystemScadaTagChanged")));

            if (loadingObjects.LoadCustomScadaTags)
                m_processors.Add(new ObjectBaseProcessor<CustomScadaTag>(this, CollectionProvider.CustomScadaTags, Client.LoadCustomScadaTags, type.GetEvent("CustomScadaTagChanged")));

            // This plain processor and the ScadaQueries processor both handle the
            // RequestedScadaTagChanged event, each for its own collection.
            if (loadingObjects.LoadRequestedScadaTags)
                m_processors.Add(new ObjectBaseProcessor<RequestedScadaTag>(this, CollectionProvider.RequestedScadaTags, Client.LoadRequestedScadaTags, type.GetEvent("RequestedScadaTagChanged")));

            if (loadingObjects.LoadActivePolicies)
                m_processors.Add(new ObjectBaseProcessor<ActivePolicyInfo>(this, CollectionProvider.ActivePolicies, Client.LoadActivePoliciesFromServer, type.GetEvent("ActivePoliciesChanged")));

            if (loadingObjects.LoadPublicAnnouncementConfigs)
                m_processors.Add(new ObjectBaseProcessor<PublicAnnouncementUnit>(this, CollectionProvider.PublicAnnouncementConfigs, Client.LoadPublicAnnouncements, type.GetEvent("PublicAnnouncementChanged")));
            
            if (loadingObjects.LoadPublicAnnouncementZones)
                m_processors.Add(new ObjectBaseProcessor<PublicAnnouncementZone>(this, CollectionProvider.PublicAnnouncementZones, Client.LoadPublicAnnouncementZones, type.GetEvent("PublicAnnouncementZoneChanged")));
            
            if (loadingObjects.LoadPublicAnnouncementCommands)
                m_processors.Add(new ObjectBaseProcessor<PublicAnnouncementCommand>(this, CollectionProvider.PublicAnnouncementCommands, Client.LoadPublicAnnouncementCommands, type.GetEvent("PublicAnnouncementCommandChanged")));

            if (loadingObjects.LoadBinaryPatchModes)
                m_processors.Add(new ObjectBaseProcessor<BinaryPatchMode>(this, CollectionProvider.BinaryPatchModes, Client.LoadBinaryPatchModesFromServer, type.GetEvent("BinaryPatchModeChanged")));

            if (loadingObjects.LoadMapObjects)
                m_processors.Add(new AbstractObjectBaseProcessor<int, BaseMapObject>(this, CollectionProvider.MapObjects, Client.LoadMapObjectsFromServer, type.GetEvent("MapObjectsChanged"),
                    obj => TestObjectAvailableForClient(obj)));

            // Users and user roles come from the same load call and event and are split by
            // DispatcherType. A user whose type changes to Role is removed from Users on Update
            // and added to UserRoles.
            if (loadingObjects.LoadUsers)
                m_processors.Add(new ObjectBaseProcessor<UserInfo>(this, CollectionProvider.Users, Client.LoadUsersFromServer, type.GetEvent("UsersChanged"),
                    obj => obj.DispatcherType != DispatcherType.Role));

            if (loadingObjects.LoadUserRoles)
                m_processors.Add(new ObjectBaseProcessor<UserInfo>(this, CollectionProvider.UserRoles, Client.LoadUsersFromServer, type.GetEvent("UsersChanged"),
                       obj => obj.DispatcherType == DispatcherType.Role));

            // Voice state has no collection or event of its own to pass, so the processor reads
            // both from the manager.
            if (loadingObjects.LoadActiveCalls)
                m_processors.Add(new VoiceStateProcessor(this));

            if (loadingObjects.LoadEscalationAlarms)
                m_processors.Add(new ObjectBaseProcessor<Guid, EscalationAlarm>(this, CollectionProvider.Alarms, Client.LoadEscalationAlarms, type.GetEvent("EscalationAlarmChanged")));
            if (loadingObjects.LoadTeltonikaSlaveDevices)
                m_processors.Add(new TeltonikaSlaveDevicesProcessor(this, CollectionProvider.TeltonikaSlaveDevices, Client.LoadTeltonikaSlaveDevicesFromServer,  type.GetEvent("TeltonikaSlaveDeviceChanged")));

            // Beacon locations and workflow statuses are loaded before the device processor is
            // added, because its status filtering reads the workflow statuses.
            loadDevicesBeaconLocations();
            loadWorkflowFromServer();

            // Added last so that it loads after every other processor, whose collections its
            // status filtering reads.
            if (loadingObjects.LoadRegisteredDevices)
                m_processors.Add(new DeviceProcessor(this, CollectionProvider.Devices, Client.LoadRegisteredDevicesFromServer, type.GetEvent("DevicesChanged")));

            // Processors load in list order; an exception here stops the loop, and subscribe is
            // not reached.
            m_processors.ForEach(p => p.Load());

            subscribe();
        }

        /// <summary>
        /// Detaches all handlers and empties the collections. The processor list is kept, so a
        /// later Load rebuilds it from scratch.
        /// </summary>
        public void Unload()
        {
            unsubscribe();
            CollectionProvider.Clear();
        }

        /// <summary>
        /// Besides the processors, the manager takes beacon signals, workflow changes, beacon
        /// location changes and request-to-talk changes itself.
        /// </summary>
        private void subscribe()
        {
            m_processors.ForEach(a => a.Subscribe());

            Client.BeaconSignal += Client_BeaconSignal;
            Client.WorkflowChanged += Client_WorkflowChanged;
            CollectionProvider.DevicesBeaconLocationsCollection.CollectionChanged += DevicesBeaconLocationsCollection_CollectionChanged;
            Client.RequestToTalkChanged += requestToTalkChanged;
        }

        private void unsubscribe()
        {
            m_processors.ForEach(a => a.Unsubscribe());

            Client.BeaconSignal -= Client_BeaconSignal;
            Client.WorkflowChanged -= Client_WorkflowChanged;
            CollectionProvider.DevicesBeaconLocationsCollection.CollectionChanged -= DevicesBeaconLocationsCollection_CollectionChanged;
            Client.RequestToTalkChanged -= requestToTalkChanged;
        }

        /// <summary>
        /// Raised from change handlers with either this manager or a processor as sender; each
        /// carries one device ID or a list of them.
        /// </summary>
        public event EventHandler<ResetDeviceDisplayTextEventArgs> ResetDeviceDisplayText;
        internal event EventHandler<DeviceGpsExistingEventArgs> DeviceGpsEmptyChanged;
        internal event EventHandler<DeviceGpsExistingEventArgs> DeviceGpsExistingChanged;
        public event EventHandler<DeviceAlarmChangedEventArgs> DeviceAlarmChanged;

        /// <summary>
        /// Objects that are not ObjectBase, admin users and users without logical groups always
        /// pass. Otherwise an object that belongs to no logical group passes, and one in groups
        /// passes only if the user is in at least one of them.
        /// </summary>
        public bool TestObjectAvailableForClient<IDENT>(IObjectBase<IDENT> obj)
        {
            var baseObject = obj as ObjectBase;

            if (baseObject == null)
                return true;

            // если пользователь админ, то объект автоматически принадлежит ему
            if (Client.User.Admin)
                return true;

            // проверяем группы пользователя
            if (Client.User.UseLogicalGroups)
            {
                // Group lookup needs the LogicalGroups collection to be loaded already; this cast
                // fails if the provider holds a different collection type.
                List<LogicalGroup> gs = ((AbstractLogicalGroupCollection<LogicalGroup>)CollectionProvider.LogicalGroups).GetLogicalGroups(baseObject, false);

                if (gs.Count == 0)
                    return true;

                foreach (LogicalGroup group in gs)
                {
                    if (group.Contains(Client.User))
                        return true;
                }

                return false;
            }

            return true;
        }

        private void loadDevicesBeaconLocations()
        {
            // The server returns a new collection that replaces the provider's, so subscribe must
            // run afterwards to attach to the new instance.
            CollectionProvider.DevicesBeaconLocationsCollection = Client.LoadDevicesBeaconLocations();
            CollectionProvider.DevicesBeaconLocationsCollection.ClientManager = this;
        }

        /// <summary>
        /// Each location change refreshes the beacon and the device on both ends, plus the master
        /// when the device is a slave.
        /// </summary>
        private void DevicesBeaconLocationsCollection_CollectionChanged(object sender, DeviceLocationInBeaconChangedEventArgs e)
        {
            SyncManager.ExecuteSync(() =>
            {
                Beacon beacon = CollectionProvider.Beacons.FindById(e.BeaconId);

                if (beacon != null)
                {
                    // The detection time is recorded only when the device was detected; a loss
                    // just refreshes the beacon.
                    if (e.Detected)
                        beacon.LastDetection = e.DetectionTime;

                    beacon.Update();
                }

                // The device is looked up among registered devices first, then among slave
                // devices.
                Device device = CollectionProvider.Devices.FindById(e.DeviceId) ?? CollectionProvider.TeltonikaSlaveDevices.FindById(e.DeviceId);

                if (device != null)
                {
                    device.Update();                                                                

                    if (device.IsSlave)
                    {
                        device.MasterDevice?.Update();
                    }
                }
            },false);
        }

        private void Client_BeaconSignal(object sender, BeaconSignalEventArgs e)
        {
            SyncManager.ExecuteSync(() =>
            {
                try
                {
                    // Signals are grouped per beacon and device pair and then sorted by time
                    // within each group, so detections and losses for one pair apply in the order
                    // they happened.
                    foreach (var g in e.Infos.GroupBy(i => new { i.BeaconID, i.DeviceID }))
                    {
                        foreach (var info in g.OrderBy(b => b.DateTime))
                        {
                            if (info.Registered)
                            {
                                CollectionProvider.DevicesBeaconLocationsCollection.DetectBeacon(info.BeaconID, info.DeviceID, info.DateTime);
                            }
                            else
                            {
                                // A loss is recorded per device, whichever beacon it concerns.
                                CollectionProvider.DevicesBeaconLocationsCollection.LoseBeacon(info.DeviceID);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    GALVETIX.Logger.Settings.Logger.WriteLog(exception);
                }
            }, false);
        }

        private bool testUserActivityListAvailable(int listId)
        {
            // Without an active user-activity policy, every list counts as unavailable, so
            // GetDeviceCommands removes every UserActivity command with a numeric suffix.
            var activityPolicyDescriptor = CollectionProvider.Policies.Find(p => p.PolicyType == PolicyTypes.UserActivity &&
                                                                                                            p.Active) as PolicyDescriptorUserActivity;

            if (activityPolicyDescriptor == null)
                return false;

            var list = activityPolicyDescriptor.UserActivityLists.Find(p => p.ID == listId);

            return testUserActivityListAvailable(list);
        }

        private bool testUserActivityListAvailable(PolicyDevicesListUserActivity list)
        {
            // Default lists are usable by everyone; other lists follow the logical-group check.
            return TestObjectAvailableForClient(list) || list.Default;
        }

        private void Client_WorkflowChanged(object sender, EventArgs e)
        {
            // The reload runs through SyncManager so it does not overlap other change handlers.
            SyncManager.ExecuteSync(loadWorkflowFromServer, false);
        }

        /// <summary>
        /// Replaces the statuses and commands and clears the command cache. If a fetch throws, the
        /// error is logged and the remaining steps are skipped, so some of the earlier values stay
        /// in place.
        /// </summary>
        private void loadWorkflowFromServer()
        {
            try
            {
                m_workflowStatuses = Client.GetAllWorkflowStatuses();
                AllCommands = Client.GetAllWorkflowCommands();
                m_workflowCache.Clear();
            }
            catch (Exception exception)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(exception);
            }
        }

        /// <summary>
        /// Starts empty, so GetCommand finds nothing until the workflow has been loaded.
        /// </summary>
        public List<DeviceCommand> AllCommands { get; private set; } = new List<DeviceCommand>();

        /// <summary>
        /// Linear search by ID; returns null when no command matches.
        /// </summary>
        public DeviceCommand GetCommand(int id)
        {
            foreach (DeviceCommand command in AllCommands)
            {
                if (command.ID.Equals(id))
                    return command;
            }

            return null;
        }

        public List<DeviceCommand> GetDeviceCommands(Device device, bool onlyEnabled)
        {
            // Commands come from the workflow cache and are then narrowed for the current user and
            // for the device's activity state.
            var commands = m_workflowCache.GetDeviceCommands(device);
            
            commands.RemoveAll(command =>
            {
                // A UserActivity command whose last underscore-separated part is a number is
                // removed when that list is not available; a command whose suffix is not numeric
                // is kept.
                if (command.Name.StartsWith("UserActivity"))
                {
                    var lastPart = command.Name.Split('_').Last();
                    if (int.TryParse(lastPart, out int listId))
                    {
                        return !testUserActivityListAvailable(listId);
                    }
                }

                return false;
            });

            // With onlyEnabled, an inactive device loses commands marked OnlyForActive, and every
            // device loses disabled commands.
            if (onlyEnabled && !device.IsActive)
                commands.RemoveAll(command => command.OnlyForActive);

            if (onlyEnabled)
                commands.RemoveAll(command => !command.Enabled);

            return commands;
        }

        internal List<DeviceCommand> GetDeviceCommandsInternal(Device device)
        {
            try
            {
                var ids = Client.GetDeviceWorkflowCommands(device);

                // The server returns command IDs, and IDs missing from AllCommands are dropped. On
                // any exception the error is logged and null is returned, not an empty list.
                return ids.Select(GetCommand).Where(command => command != null).ToList();
            }
            catch(Exception exception)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(exception);
                return null;
            }
        }

        /// <summary>
        /// Runs loadFunc first, so a throwing server call leaves the collection untouched, and then
        /// hands the result to loadObjectsPattern.
        /// </summary>
        private void loadObjectsFromServerPattern<IDENT, T>(IObjectCollectionBase<IDENT, T> collection, System.Func<IEnumerable<T>> loadFunc,
                                                                            System.Func<IObjectBase<IDENT>, T> objectFactory = null, Predicate<T> allowAdd = null,
                                                                                 Action<T> actionBeforeAdd = null)
            where T : class, IObjectBase<IDENT>
        {
            var a = loadFunc();

            loadObjectsPattern(collection, a, objectFactory, allowAdd, actionBeforeAdd);
        }

        private void loadObjectsPattern<IDENT, T>(IObjectCollectionBase<IDENT, T> collection, IEnumerable<T> data, Func<IObjectBase<IDENT>, T> objectFactory,
                                                        Predicate<T> allowAdd = null, Action<T> actionBeforeAdd = null)
            where T : class, IObjectBase<IDENT>
        {
            // BeginMuchChanges and BeginWrite hold notifications and write access for the whole
            // refill; both are closed in finally even when a later step throws.
            collection.BeginMuchChanges();
            collection.BeginWrite();
            try
            {
                // The collection is emptied first, so a load always replaces rather than merges.
                collection.Clear();

                var type = collection.GetObjectType();

                foreach (var obj in data)
                {
                    // Only objects whose runtime type differs from the collection's object type go
                    // through the factory.
                    if (obj.GetType() != type)
                    {
                        // A missing factory, or one that returns null, means the incoming object
                        // is used as it is.
                        var temp = objectFactory?.Invoke(obj) ?? (T)null;

                        if (temp == null)
                            temp = obj;

                        temp.Client = Client;

                        // Data is copied only when the factory produced a different instance; an
                        // identity factory skips the copy.
                        if (!ReferenceEquals(obj, temp))
                            temp.Update(obj);

                        // The filter and the before-add action see the converted object, so they
                        // check the type the collection stores.
                        if (allowAdd == null || allowAdd(temp))
                        {
                            actionBeforeAdd?.Invoke(temp);
                            collection.Add(temp);
                        }
                    }
                    else
                    {
                        obj.Client = Client;

                        if (allowAdd == null || allowAdd(obj))
                        {
                            actionBeforeAdd?.Invoke(obj);
                            collection.Add(obj);
                        }
                    }
                }
            }
            finally
            {
                collection.EndWrite();
                try
                {
                    // A failure while ending the bulk change is logged rather than rethrown, so it
                    // does not replace an exception from the load itself.
                    collection.EndMuchChanges();
                }
                catch (System.Exception exception)
                {
                    GALVETIX.Logger.Settings.Logger.WriteLog(exception);
                }
            }
        }

        private void loadObjectsFromServerPattern<IDENT, T>(IObjectCollectionBase<IDENT, T> collection, System.Func<IEnumerable<T>> loadFunc)
            where T : class, IObjectBase<IDENT>, new()
        {
            // Convenience overload that converts with CreateObject and applies no filter; the
            // new() constraint limits it to concrete types.
            loadObjectsFromServerPattern(collection, loadFunc, obj => collection.CreateObject(), null, null);
        }

        private void loadObjectsFromServerPattern<IDENT, T>(IObjectCollectionBase<IDENT, T> collection, System.Func<IEnumerable<T>> loadFunc,
                                                                            Action<T> actionBeforeAdd)
            where T : class, IObjectBase<IDENT>, new()
        {
            // As above, plus an action run on each object before it is added; the device processor
            // uses it for status filtering.
            loadObjectsFromServerPattern(collection, loadFunc, obj => collection.CreateObject(), null, actionBeforeAdd);
        }

        private void objectChangedPattern<IDENT, T>(IObjectCollectionBase<IDENT, T> collection, IBindableCollectionEventArgs<IDENT, T> e,
                                                                    Action loadAll, Predicate<T> allowAdd = null)
            where T : class, IObjectBase<IDENT>
        {
            // Default factory for change events: objects of another type are copied into a
            // CreateObject instance.
            objectChangedPattern(collection, e, loadAll, obj => collection.CreateObject(), allowAdd);
        }

        private void objectChangedPattern<IDENT, T>(IObjectCollectionBase<IDENT, T> collection, IBindableCollectionEventArgs<IDENT, T> e,
                                                        Action loadAll, Func<IObjectBase<IDENT>, T> objectFactory, Predicate<T> allowAdd = null)
                                                            where T : class, IObjectBase<IDENT>
        {
            // All five actions run through SyncManager; actions without a case are ignored.
            SyncManager.ExecuteSync(() =>
            {
                switch (e.Action)
                {
                    case ChangeAction.Add:

                        // An added object that fails the filter is dropped without notice.
                        if (allowAdd != null && !allowAdd(e.ChangedObject))
                            break;

                        addObject(e.ChangedObject);

                        break;
                    case ChangeAction.Remove:

                        // Removal uses the stored instance found by ID, not the event's object; an
                        // unknown ID changes nothing.
                        var removedObject = collection.FindById(e.ChangedObject.ID);

                        if (removedObject == null)
                            break;

                        collection.Remove(removedObject);

                        break;
                    case ChangeAction.Update:

                        // An update that passes the filter refreshes the stored object or adds it
                        // when absent. One that fails removes the stored copy, so an object that
                        // leaves the filter also leaves the collection.
                        if (allowAdd == null || allowAdd(e.ChangedObject))
                        {
                            var updatedObject = collection.FindById(e.ChangedObject.ID);
                            if (updatedObject != null)
                                updatedObject.Update(e.ChangedObject);
                            else
                                addObject(e.ChangedObject);

                            break;
                        }

                        var removeObject = collection.FindById(e.ChangedObject.ID);

                        if (removeObject == null)
                            break;

                        collection.Remove(removeObject);

                        break;
                    case ChangeAction.ReloadAll:

                        // The caller's reload action is used; DeviceProcessor passes null here
                        // only for Add events, which never reach this case.
                        loadAll();

                        break;
                    case ChangeAction.ReloadAllEx:

                        try
                        {
                            // Each nested change calls this method again, and so goes through
                            // SyncManager again, all inside one BeginSeveralChanges bracket.
                            collection.BeginSeveralChanges();

                            foreach (var change in e.Changes)
                            {
                                objectChangedPattern(collection, change, loadAll, objectFactory, allowAdd);
                            }
                        }
                        finally
                        {
                            collection.EndSeveralChanges();
                        }

                        break;
                }
            }, false);

            // Shared by Add and by Update of an unknown object: converts the type when needed,
            // sets Client, and skips the add when collection.Contains reports the object already
            // present.
            void addObject(T objToAdd)
            {
                var type = collection.GetObjectType();

                if (objToAdd.GetType() != type)
                {
                    var obj = objectFactory(objToAdd);

                    if (!ReferenceEquals(objToAdd, obj))
                    {
                        obj.Update(objToAdd);
                        objToAdd = obj;
                    }
                }

                objToAdd.Client = Client;

                if (!collection.Contains(objToAdd))
                    collection.Add(objToAdd);
            }
        }

        private void requestToTalkChanged(object sender, BindableCollectionEventArgs2<RequestToTalkInfo> e)
        {
            // The change is applied through SyncManager so it does not overlap other handlers.
            SyncManager.ExecuteSync(() => requestToTalkChangedEx(e), false);
        }

        private void requestToTalkChangedEx(BindableCollectionEventArgs2<int, RequestToTalkInfo> e)
        {
            try
            {
                // Exceptions are caught per call, so in a ReloadAllEx batch a failing entry is
                // logged and the remaining entries still run.
                var collection = CollectionProvider.RequestToTalks;

                if (e.Action == ChangeAction.ReloadAllEx)
                {
                    collection.BeginSeveralChanges();
                    try
                    {
                        foreach (var change in e.ChangesEx)
                        {
                            requestToTalkChangedEx(change);
                        }
                    }
                    finally
                    {
                        collection.EndSeveralChanges();
                    }

                    return;
                }

                // A plain ReloadAll is ignored; requests change only through individual or batched
                // entries.
                if (e.Action == ChangeAction.ReloadAll)
                    return;

                var newRequest = e.ChangedObject;

                if (newRequest == null)
                    return;

                var request = collection.FindById(newRequest.ID);

                if (request == null)
                {
                    // An unknown request is added only while it is unfinished, meaning its
                    // FinishDate still equals MinValue, and only when the action is not Remove. A
                    // finished request is never added.
                    if (newRequest.FinishDate == GALVETIX.Time.DateTimeEx.MinValue && 
                        e.Action != ChangeAction.Remove)
                    {
                        request = collection.CreateObject();
                        request.Update(newRequest);
                        collection.Add(request);
                    }
                }
                else
                {
                    // A known request is updated for any action other than Remove; a Remove
                    // deletes the stored instance.
                    if (e.Action != ChangeAction.Remove)
                    {
                        request.Update(newRequest);
                    }
                    else
                    {
                        collection.Remove(request);
                    }
                }
            }
            catch (Exception exception)
            {
                GALVETIX.Logger.Settings.Logger.WriteLog(exception);
            }
        }
    }
}
