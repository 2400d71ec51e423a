/*
 * Writes an Azure application registration (tenant and application principals plus warning texts)
 * to an XML element and reads it back. Serialize adds a Tenant or Application child only for a
 * non-null principal, and one Warning child per text. Deserialize reverses this, setting absent
 * principals back to null and replacing the warning list.
 */
using BelneLin.Common;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml;

namespace BelneLin.Security
{
    #region AzureAppInfo

    /// <summary>
    /// Описывает регистрационные данные приложения в Azure
    /// </summary>
    public class AzureAppInfo
    {
        /// <summary>
        /// Учетка арендатора
        /// </summary>
        public SystemPrincipalInfo Tenant { get; set; }

        /// <summary>
        /// Учетка приложения
        /// </summary>
        public SystemPrincipalInfo Application { get; set; }

        /// <summary>
        /// Сохраняет в xml
        /// </summary>
        /// <param name="node">Элемент</param>
        public void Serialize(XmlElement node)
        {
            // A null principal gets no element, so a later Deserialize restores it as null.
            if (Tenant != null)
                Tenant.Serialize(node.OwnerDocument.AppendElement(node, "Tenant"));
            if (Application != null)
                Application.Serialize(node.OwnerDocument.AppendElement(node, "Application"));
            foreach (string w in Warnings)
            {
                XmlElement wn = node.OwnerDocument.AppendElement(node, "Warning");
                node.OwnerDocument.AppendAttribute(wn, "text", w);
            }
        }
        /// <summary>
        /// Читает из xml
        /// </summary>
        /// <param name="node">Элемент</param>
        public void Deserialize(XmlElement node)
        {
            // A missing Tenant child clears any value set before, rather than keeping it.
            if (node.SelectSingleNode("Tenant") is XmlElement tntNode)
            {
                Tenant = new SystemPrincipalInfo();
                Tenant.Deserialize(tntNode);
            }
            else
                Tenant = null;
            if (node.SelectSingleNode("Application") is XmlElement appNode)
            {
                Application = new SystemPrincipalInfo();
                Application.Deserialize(appNode);
            }
            else
                Application = null;
            // Warnings is a get-only list that persists across calls, so without clearing,
            // repeated reads would pile up duplicate entries.
            Warnings.Clear();
            // Each direct Warning child adds its text attribute, in document order.
            foreach (XmlElement item in node.SelectNodes("Warning").Cast<XmlElement>())
                Warnings.Add(item.GetAttributeValue("text"));
        }

        /// <summary>
        /// Предупреждения
        /// </summary>
        public List<string> Warnings { get; } = new List<string>();

    }

    #endregion

}
