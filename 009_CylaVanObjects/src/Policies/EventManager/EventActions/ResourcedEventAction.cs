using System;
using System.Collections.Generic;

namespace CylaVan.Objects.Policies.EventManager.EventActions
{
    /// <summary>
    /// Action that refers to stored resources, which are listed through GetResourceIds.
    /// </summary>
    public abstract class ResourcedEventAction : EventAction
    {
        public abstract IEnumerable<Int32> GetResourceIds();
    }
}
