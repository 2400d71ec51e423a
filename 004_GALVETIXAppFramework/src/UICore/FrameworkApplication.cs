namespace GALVETIX.AppFramework.UICore
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using GALVETIX.AppFramework.UICore.Internals;

    /// <summary>
    /// The application of a widget desktop: it knows the widget kinds (key ↔ type) that saved
    /// desktops name, and runs queued UI operations.
    /// </summary>
    public class FrameworkApplication : Application
    {
        /// <summary>The widget kinds of the application, filled by the application at start.</summary>
        protected List<WidgetInformation> WidgetInformations { get; } = new List<WidgetInformation>();

        /// <summary>Raised when a widget (container) starts (true) or ends (false) being dragged.</summary>
        public event Action<Widget, bool> DragProccess;

        /// <summary>The kind saved under <paramref name="key"/>; null when this application has none.</summary>
        public virtual WidgetInformation GetWidgetTypeByKey(string key)
        {
            return WidgetInformations.FirstOrDefault(i => i.WidgetKey == key);
        }

        /// <summary>The key a widget of <paramref name="type"/> is saved under; null when it has none.</summary>
        public virtual string GetKeyByType(Type type)
        {
            return WidgetInformations.FirstOrDefault(i => i.WidgetType == type && !i.IsDeprecated)?.WidgetKey;
        }

        public void GenerateDragProccessEvent(Widget widget, bool started)
        {
            DragProccess?.Invoke(widget, started);
        }

        /// <summary>Queues the contract's operation on the dispatcher; it runs even while the application is busy.</summary>
        public void BeginInvokeForced(OperationContract contract)
        {
            contract.State = OperationContractStates.Queued;
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => contract.Execute(null)));
        }
    }
}
