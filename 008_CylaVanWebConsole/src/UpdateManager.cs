/*
 * Collects pending object changes, routing each to a buffer chosen by object type, and hands them
 * out as a dictionary keyed by buffer name. The constructor registers one buffer per type, with
 * long IDs for text messages and notifications and int IDs for the rest, plus the disconnect flag.
 * Writers and readers take the same lock on the manager. While Started is false, incoming changes
 * and disconnects are dropped.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CylaVan.Objects;
using GALVETIX.Lock;
using BelneLin.Common;

namespace CylaVan.WebConsole
{
  // ReSharper disable once InconsistentNaming
  public class UpdateManager
  {
    /// <summary>
    /// Starts true; setting it to false stops new changes without clearing what is already
    /// buffered.
    /// </summary>
    public bool Started { get; set; } = true;
    private readonly Dictionary<UpdateObjectType, IUpdateCommands> m_dict = new Dictionary<UpdateObjectType, IUpdateCommands>();
    /// <summary>
    /// Shared empty read-only result returned when nothing is pending, so an idle poll needs no new
    /// dictionary.
    /// </summary>
    private readonly IDictionary<string, IEnumerable<IUpdateObject>> m_emptyDict = new ReadOnlyDictionary<string, IEnumerable<IUpdateObject>>(new Dictionary<string, IEnumerable<IUpdateObject>>(0));

    public UpdateManager()
    {
      m_dict[UpdateObjectType.Device] = new UpdateCommands("Radios");
      m_dict[UpdateObjectType.MapPolygon] = new UpdateCommands("Polygons");
      m_dict[UpdateObjectType.MapObject] = new UpdateCommands("MapObjects");
      m_dict[UpdateObjectType.TextMessage] = new UpdateCommands<long>("TextMessages");
      m_dict[UpdateObjectType.DeviceGroup] = new UpdateCommands("RadioGroups");
      m_dict[UpdateObjectType.LogicalGroup] = new UpdateCommands("LogicalGroups");
      m_dict[UpdateObjectType.Notification] = new UpdateCommands<long>("Notifications");
      m_dict[UpdateObjectType.RadioUser] = new UpdateCommands("RadioUsers");
      m_dict[UpdateObjectType.JobTicket] = new UpdateCommands("JobTickets");
      m_dict[UpdateObjectType.RegisteredClient] = new UpdateCommands("RegisteredClients");
      m_dict[UpdateObjectType.PolicyTimer] = new UpdateCommands("ActivePolicyTimers");
      m_dict[UpdateObjectType.PolicyUserActivity] = new UpdateCommands("Policies");
      m_dict[UpdateObjectType.Disconnected] = new UpdateCommandDisconnect("Disconnected");
    }

    public void ValueChanged<T>(ChangeAction action, UpdateObjectType objType, IObjectBase<T> obj, IndividualServerManager manager)
    {
      if (!Started)
        return;
      using (LockManager.Lock(this))
      {
        // The dictionary indexer throws KeyNotFoundException for a type not registered in the
        // constructor.
        m_dict[objType].ValueChanged(action, obj, manager);
      }
    }

    public void ValueChanged<T>(IBindableCollectionEventArgs<int, T> e, UpdateObjectType objType, IndividualServerManager manager)
        where T : ObjectBase
    {
      if (!Started)
        return;
      using (LockManager.Lock(this))
      {
        // A batch event is unrolled, and each inner event goes through this method again, so
        // nested batches are flattened too.
        if (e.Action == ChangeAction.Batch)
        {
          foreach (var eventArg in e.Changes)
          {
            ValueChanged(eventArg, objType, manager);
          }
        }
        else
          m_dict[objType].ValueChanged(e.Action, e.ChangedObject, manager);
      }
    }

    public void DisconnectCommand()
    {
      if (!Started)
        return;
      using (LockManager.Lock(this))
      {
        var command = m_dict[UpdateObjectType.Disconnected] as UpdateCommandDisconnect;
        if (command != null)
          command.IsDisconnected = true;
      }
    }

    public Dictionary<string, IEnumerable<IUpdateObject>> GetAll()
    {
      using (LockManager.Lock(this))
      {
        // Only non-empty buffers appear, keyed by their Name; for example, a single pending radio
        // change gives a dictionary containing just "Radios".
        var dict = new Dictionary<string, IEnumerable<IUpdateObject>>(m_dict.Count);
        foreach (var command in m_dict)
        {
          var data = command.Value.GetAll().ToList();
          if (data.Any())
            dict[command.Value.Name] = data;
        }
        return dict;
      }
    }

    public IDictionary<string, IEnumerable<IUpdateObject>> GetAllAndClear()
    {
      Dictionary<string, IEnumerable<IUpdateObject>> data;
      using (LockManager.Lock(this))
      {
        // Checking first lets an idle poll return without building a dictionary or touching the
        // buffers.
        if (isEmpty())
          return m_emptyDict;
        // Reading and clearing happen under one lock, so a change cannot land between them and be
        // lost.
        data = GetAll();
        Clear();
      }
      return data;
    }

    public void Clear()
    {
      using (LockManager.Lock(this))
      {
        foreach (var command in m_dict)
        {
          command.Value.Clear();
        }
      }
    }

    private bool isEmpty()
    {
      // True when every buffer's GetAll yields nothing; the disconnect buffer counts as non-empty
      // while its flag is set.
      return m_dict.Select(pair => pair.Value.GetAll()).All(data => !data.Any());
    }
  }
}
