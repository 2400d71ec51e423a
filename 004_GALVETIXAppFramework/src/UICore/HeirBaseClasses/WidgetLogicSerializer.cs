namespace GALVETIX.AppFramework.UICore.HeirBaseClasses
{
    using System.Xml;

    /// <summary>
    /// Saves and restores the logic settings of a desktop (the LogicProperties node) beside its
    /// layout. The framework's desktops carry none; an application that has them sets
    /// <see cref="Instance"/> to its own heir of this class.
    /// </summary>
    public class WidgetLogicSerializer
    {
        public static WidgetLogicSerializer Instance { get; set; } = new WidgetLogicSerializer();

        /// <param name="isExport">true when the desktop is written to an export file</param>
        public virtual void SerializeLogicInNode(XmlNode logicNode, Desktop desktop, bool isExport)
        {
        }

        public virtual void DeserializeLogicFromNode(XmlNode logicNode, Desktop desktop)
        {
        }
    }
}
