/*
 * Holds the access-control settings for one sign-on method: whether a user account is created
 * after successful authentication, four role group lists, and an optional group that grants
 * system-administrator rights. Update replaces this object's contents with new group objects built
 * from another instance, so the two configs hold separate group objects. Equals compares the
 * groups by Id only, treating each list as a set. Serialize and Deserialize use the same element
 * and attribute names, so XML written by one can be read back by the other.
 */
using System.Collections.Generic;
using System.Xml;
using System.Linq;

using BelneLin.Common;
using BelneLin.Security;

namespace CylaVan.Objects.ServerConfig
{
    /// <summary>
    /// Параметры разграничения доступа
    /// </summary>
    public class AccessConfig
    {
        /// <summary>
        /// Создавать учетную запись пользователя в случае положительной аутентификации
        /// </summary>
        public bool AutoCreateUser { get; set; } = true;

        /// <summary>
        /// Группы аутентификации диспетчеров
        /// </summary>
        public List<SystemPrincipalInfo> GroupsDispatcher { get; } = new();

        /// <summary>
        /// Группы аутентификации администраторов
        /// </summary>
        public List<SystemPrincipalInfo> GroupsAdministrator { get; } = new();

        /// <summary>
        /// Группы аутентификации мобильных абонентов
        /// </summary>
        public List<SystemPrincipalInfo> GroupsMobile { get; } = new();

        /// <summary>
        /// Группы аутентификации SOS устройств
        /// </summary>
        public List<SystemPrincipalInfo> GroupsSos { get; } = new();

        /// <summary>
        /// Группа, участники которой имеют права системных администраторов
        /// </summary>
        public SystemPrincipalInfo? GroupSystemAdministrator { get; set; }

        /// <summary>
        /// Копирование данных из заданного объекта
        /// </summary>
        public void Update(AccessConfig source)
        {
            AutoCreateUser = source.AutoCreateUser;

            // The lists are get-only, so they are changed in place; clearing before AddRange
            // replaces the old entries instead of appending to them.
            GroupsDispatcher.Clear();
            GroupsDispatcher.AddRange(source.GroupsDispatcher.Select(g => new SystemPrincipalInfo(g)));
            GroupsAdministrator.Clear();
            GroupsAdministrator.AddRange(source.GroupsAdministrator.Select(g => new SystemPrincipalInfo(g)));
            GroupsMobile.Clear();
            GroupsMobile.AddRange(source.GroupsMobile.Select(g => new SystemPrincipalInfo(g)));
            GroupsSos.Clear();
            GroupsSos.AddRange(source.GroupsSos.Select(g => new SystemPrincipalInfo(g)));

            // A null source group stays null; otherwise a new object is built from the source's
            // group, as the lists above are.
            GroupSystemAdministrator = source.GroupSystemAdministrator == null ? null : new SystemPrincipalInfo(source.GroupSystemAdministrator);
        }

        /// <summary>
        /// Сравнивает данные с объектом source на идентичность
        /// </summary>
        public bool Equals(AccessConfig? other)
        {
            // Each list is compared as a set of Ids in both directions: every Id here must appear
            // in the other list, and every Id there must appear here. Order and duplicates are
            // ignored, so [A, A, B] equals [B, A]. Fields of a group other than Id do not affect
            // the result. The administrator group matches when both are null or their Ids are
            // equal. Each list pair costs a nested scan, n times m checks.
            return AutoCreateUser == other.AutoCreateUser
                    && !GroupsDispatcher.Exists(g => !other.GroupsDispatcher.Exists(g1 => g.Id == g1.Id))
                    && !other.GroupsDispatcher.Exists(g => !GroupsDispatcher.Exists(g1 => g.Id == g1.Id))
                    && !GroupsAdministrator.Exists(g => !other.GroupsAdministrator.Exists(g1 => g.Id == g1.Id))
                    && !other.GroupsAdministrator.Exists(g => !GroupsAdministrator.Exists(g1 => g.Id == g1.Id))
                    && !GroupsMobile.Exists(g => !other.GroupsMobile.Exists(g1 => g.Id == g1.Id))
                    && !other.GroupsMobile.Exists(g => !GroupsMobile.Exists(g1 => g.Id == g1.Id))
                    && !GroupsSos.Exists(g => !other.GroupsSos.Exists(g1 => g.Id == g1.Id))
                    && !other.GroupsSos.Exists(g => !GroupsSos.Exists(g1 => g.Id == g1.Id))
                    && GroupSystemAdministrator?.Id == other.GroupSystemAdministrator?.Id;
        }

        /// <summary>
        /// Сериализует параметры в XML
        /// </summary>
        /// <param name="node">Тег настроек</param>
        public void Serialize(XmlElement node)
        {
            // AutoCreateUser is an attribute on the settings element itself, while each group list
            // becomes a child element.
            XmlHelper.AppendAttribute(node.OwnerDocument, node, nameof(AutoCreateUser), AutoCreateUser);

            // Writes a container element named after the list, with one "Group" child per entry.
            // The container is written even for an empty list, so it comes back as an empty
            // element.
            void serialize_groups(IEnumerable<SystemPrincipalInfo> groups, string name)
            {
                var node_groups = XmlHelper.AppendElement(node.OwnerDocument, node, name);
                foreach (var group in groups)
                {
                    group.Serialize(XmlHelper.AppendElement(node.OwnerDocument, node_groups, "Group"));
                }
            }
            serialize_groups(GroupsDispatcher, nameof(GroupsDispatcher));
            serialize_groups(GroupsAdministrator, nameof(GroupsAdministrator));
            serialize_groups(GroupsMobile, nameof(GroupsMobile));
            serialize_groups(GroupsSos, nameof(GroupsSos));

            // The administrator element is written only when a group is set; Deserialize treats
            // its absence as null.
            if (GroupSystemAdministrator != null)
            {
                GroupSystemAdministrator.Serialize(XmlHelper.AppendElement(node.OwnerDocument, node, nameof(GroupSystemAdministrator)));
            }
        }

        /// <summary>
        /// Десериализует параметры из XML
        /// </summary>
        /// <param name="node">Тег настроек</param>
        public void Deserialize(XmlElement node)
        {
            // The current value is passed as the fallback for this attribute.
            AutoCreateUser = XmlHelper.TryGetAttributeBoolean(node, nameof(AutoCreateUser), AutoCreateUser);

            // Each list is cleared before reading, so a missing container element leaves the list
            // empty rather than keeping its previous entries.
            GroupsDispatcher.Clear();
            if (node.SelectSingleNode(nameof(GroupsDispatcher)) is XmlElement node_groups_dispatcher)
            {
                // The relative path "Group" selects only direct child elements of that name.
                foreach (XmlElement node_group in node_groups_dispatcher.SelectNodes("Group"))
                {
                    var group = new SystemPrincipalInfo();
                    group.Deserialize(node_group);
                    GroupsDispatcher.Add(group);
                }
            }
            GroupsAdministrator.Clear();
            if (node.SelectSingleNode(nameof(GroupsAdministrator)) is XmlElement node_groups_administrator)
            {
                foreach (XmlElement node_group in node_groups_administrator.SelectNodes("Group"))
                {
                    var group = new SystemPrincipalInfo();
                    group.Deserialize(node_group);
                    GroupsAdministrator.Add(group);
                }
            }
            GroupsMobile.Clear();
            if (node.SelectSingleNode(nameof(GroupsMobile)) is XmlElement node_groups_mobile)
            {
                foreach (XmlElement node_group in node_groups_mobile.SelectNodes("Group"))
                {
                    var group = new SystemPrincipalInfo();
                    group.Deserialize(node_group);
                    GroupsMobile.Add(group);
                }
            }
            GroupsSos.Clear();
            if (node.SelectSingleNode(nameof(GroupsSos)) is XmlElement node_groups_sos)
            {
                foreach (XmlElement node_group in node_groups_sos.SelectNodes("Group"))
                {
                    var group = new SystemPrincipalInfo();
                    group.Deserialize(node_group);
                    GroupsSos.Add(group);
                }
            }

            {
                // Unlike AutoCreateUser, this setting has no fallback: a missing element resets it
                // to null.
                if (node.SelectSingleNode(nameof(GroupSystemAdministrator)) is XmlElement node_group_administrator)
                {
                    var administrator = new SystemPrincipalInfo();
                    administrator.Deserialize(node_group_administrator);
                    GroupSystemAdministrator = administrator;
                } else
                {
                    GroupSystemAdministrator = null;
                }
            }
        }
    }
}
