/*
 * Serializable pair of a change action and a web object, stored by the change buffers and handed
 * to the client.
 */
using System;
using CylaVan.WebConsole.WebObjects;
using BelneLin.Common;

namespace CylaVan.WebConsole
{
  [Serializable]
  public class UpdateObject<T> : IUpdateObject
  {
    public UpdateObject(ChangeAction action, WebObjectBase<T> changedObject)
    {
      this.action = action;
      this.changedObject = changedObject;
    }

    public ChangeAction action { get; set; }
    public WebObjectBase<T> changedObject { get; set; }
  }
}
