namespace GALVETIX.AppFramework.UICore
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Keeps the last states of edited containers (their saved Properties node), newest last, up to
    /// <see cref="Depth"/>. Nothing is kept while the saved desktops are being restored.
    /// </summary>
    public static class WidgetsStateManager
    {
        public const int Depth = 20;
        private static readonly LinkedList<KeyValuePair<WidgetContainer, XmlNode>> s_states = new LinkedList<KeyValuePair<WidgetContainer, XmlNode>>();

        public static void AddWidgetState(WidgetContainer container)
        {
            if (DesktopManager.Manager.InitializingInProgress)
                return;
            var doc = new XmlDocument();
            var node = doc.AppendChild(doc.CreateElement("Properties"));
            container.SerializeProperties(node);
            s_states.AddLast(new KeyValuePair<WidgetContainer, XmlNode>(container, node));
            if (s_states.Count > Depth)
                s_states.RemoveFirst();
        }
    }
}
