/*
 * Buffers changes to server objects, keyed by object ID, until a poll collects them. Each
 * UpdateCommands<T> keeps at most one pending entry per ID, merging repeated changes, and wraps
 * objects as web objects; the non-generic class fixes the ID type to int. UpdateCommandDisconnect
 * holds only a flag and reports one disconnected entry until it is cleared.
 */
using System.Collections.Generic;
using System.Linq;
using CylaVan.Objects;
using CylaVan.WebConsole.WebObjects;
using GALVETIX.Lock;
using BelneLin.Common;

// ReSharper disable StaticMemberInGenericType

namespace CylaVan.WebConsole
{
  public class UpdateCommands : UpdateCommands<int>
  {
    public UpdateCommands(string name) : base(name)
    {
    }
  }

  public class UpdateCommands<T> : IUpdateCommands
  {
    /// <summary>
    /// One entry per ID; the key default(T), which is 0, holds the Reset marker.
    /// </summary>
    private readonly Dictionary<T, UpdateObject<T>> m_objects = new Dictionary<T, UpdateObject<T>>();

    public UpdateCommands(string name)
    {
      Name = name;
    }

    public string Name { get; }

    public void ValueChanged(ChangeAction action, ISerializableObjectExt obj, IndividualServerManager manager)
    {
      // Objects whose ID type is not T are dropped, except on Reset, which uses no object.
      var o = obj as IObjectBase<T>;
      if (o != null || action == ChangeAction.Reset)
        ValueChanged(action, o, manager);
    }

    public void ValueChanged(ChangeAction action, IObjectBase<T> obj, IndividualServerManager manager)
    {
      // Once a Reset marker is stored, every later change is ignored until Clear empties the
      // buffer.
      if (m_objects.ContainsKey(default(T)))
        return;
      using (LockManager.Lock(this))
      {
        switch (action)
        {
          case ChangeAction.Create:
          case ChangeAction.Delete:
            // A create or delete replaces whatever was pending for that ID; for example, Create
            // then Delete on ID 5 leaves a single Delete.
            m_objects[obj.ID] = new UpdateObject<T>(action, WebObjects.WebObjectBase<int>.Create(obj, manager));
            break;
          case ChangeAction.Modify:
            UpdateObject<T> updateObject;
            // Modify keeps the pending action and only swaps in the newer object, so Create then
            // Modify on ID 5 is still sent as Create with the latest data.
            if (m_objects.TryGetValue(obj.ID, out updateObject))
              updateObject.changedObject = WebObjects.WebObjectBase<int>.Create(obj, manager);
            else
              m_objects[obj.ID] = new UpdateObject<T>(action, WebObjects.WebObjectBase<int>.Create(obj, manager));
            break;
          case ChangeAction.Reset:
            refreshValues();
            break;
          default:
            //не интересующий нас case
            break;
        }
      }
    }

    private void refreshValues()
    {
      using (LockManager.Lock(this))
      {
        m_objects.Clear();
        // Replaces all pending entries with one Reset entry under key default(T), carrying no
        // object.
        m_objects[default(T)] = new UpdateObject<T>(ChangeAction.Reset, null);
      }
    }

    public IEnumerable<IUpdateObject> GetAll()
    {
      IEnumerable<IUpdateObject> result;
      using (LockManager.Lock(this))
      {
        // Copies the values into a list under the lock, so callers can iterate while new changes
        // arrive.
        result = m_objects.Values.ToList();
      }
      return result;
    }

    public void Clear()
    {
      using (LockManager.Lock(this))
      {
        m_objects.Clear();
      }
    }
  }

  public class UpdateCommandDisconnect : IUpdateCommands
  {
    public UpdateCommandDisconnect(string name)
    {
      Name = name;
    }

    public string Name { get; }

    public bool IsDisconnected { get; set; }

    public void ValueChanged(ChangeAction action, ISerializableObjectExt obj, IndividualServerManager manager)
    {
    }

    public IEnumerable<IUpdateObject> GetAll()
    {
      if (IsDisconnected)
        yield return new UpdateObject<int>(ChangeAction.Modify, new WebRalrenexServerDisconnected());
    }

    public void Clear()
    {
      // Clearing resets the flag, so a disconnect is reported once per collect-and-clear cycle
      // unless it is set again.
      IsDisconnected = false;
    }
  }
}
