/*
 * Stores desktops as XML elements named "Desktop" under a shared "Desktops" node and restores
 * them, matching each element to its desktop by a DesktopUID value. On save, SerializeDesktops
 * first drops elements whose UID no longer belongs to any desktop. It then updates or creates one
 * element per desktop through SerializeDesktop, and finally moves the matched elements into the
 * collection's order. On load, each child element goes through DeserializeDesktop, which builds
 * the type named by its "Key" attribute from its constructor parameters and then applies
 * properties and logic, unless the CheckForDeserialization override stops it. Export and import
 * wrap one such element under an "ExportDesktop" root, and SurrogateDesktop swaps a live desktop
 * for a fresh copy read from XML.
 */
using GALVETIX.Common.Helpers;
using static GALVETIX.Logger.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml;

#nullable enable
namespace GALVETIX.AppFramework.UICore
{
	/// <summary>
	/// Фэбтрика десктопов. Инкапсулирует сохарение и загрузку, позволяя в расширенном классе подменять
	/// эти методы для обеспечения другого формата сериализации
	/// </summary>
	public class DesktopFactory
	{
		/// <summary>
		/// Сериализация коллекции десктопов
		/// </summary>
		/// <param name="parentNode">Родительская нода xml</param>
		/// <param name="desktops">Коллекция десктопов</param>
		public virtual void SerializeDesktops(XmlNode parentNode, Collection<Desktop> desktops)
		{
			// The existing "Desktops" node is reused between saves, so its children are updated in
			// place rather than rebuilt.
			var rootPanelNode = Xml_Helper.FindOrAddNode(parentNode, "Desktops") as XmlElement;

			// Stale elements are removed first so they are neither rewritten nor counted in the
			// reordering below.
			refreshDesktopsNodes(rootPanelNode, desktops);

			foreach (var desktop in desktops)
			{
				this.SerializeDesktop(desktop, rootPanelNode);
			}

			// Nodes without a readable DesktopUID are left out of the pairing and keep their
			// position.
			var pairs = rootPanelNode.ChildNodes.OfType<XmlNode>().Select(n => new { 
				Node = n,
				Uid = Xml_Helper.GetValueGuid(n, "DesktopUID"),
			}).Where(pair => pair.Uid.HasValue);

			// The join tags each node with the index of the desktop sharing its UID. For example,
			// desktops [B, A] over nodes in order A, B give index 0 to B's node and index 1 to A's
			// node, so the list becomes [B-node, A-node].
			var orderedNodes = desktops.
				Select((desktop, index) => new { desktop, index }).
				Join(pairs, l => new Guid?(l.desktop.DesktopUID), r => r.Uid, (l, r) => new { l.index, r.Node }).
				OrderBy(pair => pair.index).
				Select(pair => pair.Node).
				ToList();

			// Removing all matched nodes and then appending them puts them after any unmatched
			// children, in collection order.
			foreach (var node in orderedNodes)
			{
				rootPanelNode.RemoveChild(node);
			}

			foreach (var node in orderedNodes)
			{
				rootPanelNode.AppendChild(node);
			}
		}

		/// <summary>
		/// Десериализация десктопов
		/// </summary>
		/// <param name="parentNode">Родительская нода</param>
		/// <returns>Коллекцию десктопов</returns>
		public virtual IEnumerable<Desktop> DeserializeDesktops(XmlNode parentNode, int version)
		{
			var rootPanelNode = Xml_Helper.FindElement(parentNode, "Desktops");
			List<Desktop> desktops = new List<Desktop>();

			foreach (XmlNode node in rootPanelNode.ChildNodes)
			{
				// An element that cannot be read is skipped here, but it stays in the XML.
				var desktop = this.DeserializeDesktop(node);
				if (desktop != null)
				{
					desktops.Add(desktop);
				}
				else
				{
					continue; // Пропустить десктоп
				}

				// Only primary widgets are counted, and nlWidget counts the unlicensed ones among
				// them. The desktop becomes unavailable only when at least one primary exists and
				// all primaries are unlicensed: 3 of 3 unlicensed disables it, 2 of 3 does not,
				// and 0 primaries leaves it as is.
				var desktopWidgets = DesktopManager.GetAllWidgetsFromWidgetContainer(desktop);

                if (desktopWidgets.Count == 0)
                {
                    continue;

                }
                int count = 0, nlWidget = 0;
                foreach (Widget w in desktopWidgets)
                {
                    if (w.IsPrimary)
                    {
                        count++;
                        if (w is WidgetNoLicensed)
                        {
                            nlWidget++;
                        }
                    }

                }

                if (!(count == 0 && nlWidget == 0))
                {
                    if (count == nlWidget)
                    {
                        desktop.IsAvailable = false;
                    }
                }


            }

            return desktops;
		}

		private Desktop? DeserializeDesktop(XmlNode rootNode)
		{
			// Получить типа десктопа
			string typeName = Xml_Helper.GetAttributeValue(rootNode, "Key", "Null");
			// A missing DesktopUID gets a new random Guid, so on the next save this desktop will
			// not find its old element and gets a new one.
			Guid uid = Xml_Helper.GetValueGuid(rootNode, "DesktopUID", Guid.NewGuid()).Value;
			// The "Key" attribute is resolved to a type through the running application, which is
			// cast to FrameworkApplication.
			var widgetInfo = ((FrameworkApplication)System.Windows.Application.Current).GetWidgetTypeByKey(typeName);

			var paramsNode = Xml_Helper.FindElement(rootNode, "ConstructorParameters");

			// Without either spelling of the parameters node, the element yields no desktop.
			if (paramsNode == null)
			{
				// некоторое время разработчик опечатался и написал эту ноду ConstructorParamenters
				paramsNode = Xml_Helper.FindElement(rootNode, "ConstructorParamenters");
				if (paramsNode == null)
				{
					return null;
				}
			}

			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(widgetInfo.WidgetType.TypeHandle); // Страхуемся от отсутвития вызова статического конструктора.
			// The deserialized parameters are passed as constructor arguments; if the created
			// object is not a Desktop, the `as` cast gives null and the element is skipped.
			var desktop = Activator.CreateInstance(widgetInfo.WidgetType, DesktopManager.GetConstructorParametersDeserializer(widgetInfo.WidgetType, paramsNode)) as Desktop;

			if (desktop == null)
				return null;

			// The UID is set after construction, so it replaces any value the constructor
			// assigned.
			desktop.DesktopUID = uid;

			// The version defaults to "0" when the attribute is absent; a non-numeric value makes
			// Convert.ToInt32 throw.
			var version = Convert.ToInt32(Xml_Helper.GetAttributeValue(rootNode, "Version", "0"));
			// A false result returns the desktop with only its constructor parameters applied,
			// skipping properties and logic.
			if (!CheckForDeserialization(desktop, version))
			{
                return desktop;
			}

			var paramNode = Xml_Helper.FindElement(rootNode, "Properties");
			if (paramNode != null)
			{
				desktop.DeserializeProperties(paramNode);
			}
			var logicPropertiesNode = Xml_Helper.FindElement(rootNode, "LogicProperties");
			if (logicPropertiesNode != null)
			{
				HeirBaseClasses.WidgetLogicSerializer.Instance.DeserializeLogicFromNode(logicPropertiesNode, desktop);
			}

			// Every directly held container is locked out of edit mode after loading.
			foreach (var widget in desktop.Widgets)
			{
				(widget as WidgetContainer)?.LockEditMode();
			}
			return desktop;
		}

		/// <summary>
		/// Данный метод позволяет «выжечь калёным железом» старые виджеты.
		/// Эксперименты с удалением старых виджетов из базового класса вызвало ряд багов.
		/// Это позволяет оформить отдельно все операции над старыми виджетами.
		/// Возвращает флаг, продолжать ли считывать интерфейс
		/// </summary>
		/// <param name="desktop">Считанный интерфейс</param>
		/// <param name="version">Файла старой версии</param>
		protected virtual bool CheckForDeserialization(Desktop desktop, int version)
		{
			return true;
		}

        /// <summary>
        /// Заменить десктоп <paramref name="oldDesktop"/> на неиспользованный, полученный из <paramref name="rootNode"/>.
        /// </summary>
        /// <param name="oldDesktop">Десктоп, который нужно заменить.</param>
        /// <param name="rootNode">Узлы, хранящие тот же самый десктоп, который можно восстановить. Это могут быть локальные десктопы.</param>
        public void SurrogateDesktop(Desktop oldDesktop, XmlNode rootNode)
        {
			Desktop? desktop = null;

			// Nothing changes when there is no "Desktop" child or it cannot be read.
			var desktopNode = Xml_Helper.FindElement(rootNode, nameof(Desktop));

			if (desktopNode == null)
			{
				return;
			}

			desktop = this.DeserializeDesktop(desktopNode); // это клон
			if (desktop == null)
			{
				return;
			}

			// The copy gets a fresh UID, so it does not share an XML element with the desktop it
			// replaces.
			desktop.DesktopUID = Guid.NewGuid();

            // Чтобы избежать багов, связанных с обновлением контролов при добавлении/удалении – сделаем вручную.
            var collection = oldDesktop.DesktopPanel.Desktops;

            // oldDesktop must be in its panel's Desktops; otherwise IndexOf returns -1 and Insert
            // throws. Inserting at the old index keeps the copy in the same position.
            int index = collection.IndexOf(oldDesktop);
            collection.Insert(index, desktop);
            // The selection moves to the copy before the old desktop is deleted.
            if (oldDesktop.DesktopPanel.SelectedDesktop == oldDesktop)
            {
                oldDesktop.DesktopPanel.SelectedDesktop = desktop;
            }

            oldDesktop.DeleteCommand.Execute(null);
            collection.Remove(oldDesktop);
            DesktopManager.Manager.Desktops.Remove(oldDesktop);

            // The copy's containers were locked during deserialization, so the application's
            // current edit mode is pushed down to it.
            desktop.TunnelEditModeState(DesktopManager.Manager.IsAppEditMode);
        }

		/// <summary>
		/// Сериализация десктопа
		/// </summary>
		/// <param name="desktop">Десктоп</param>
		/// <param name="rootNode">Родительская нода</param>
		public void SerializeDesktop(Desktop desktop, XmlNode rootNode, bool saveLogic = false, bool isExport = false)
		{
			var xmlDoc = rootNode.OwnerDocument;

			// An element with the same UID is reused. Key, Version and DesktopUID are written only
			// when a new element is created, so an existing element keeps its original Version.
			if (!(tryFindDesktopByGuid(desktop.DesktopUID, rootNode) is XmlElement desktopProxyNode))
			{
                desktopProxyNode = xmlDoc.CreateElement("Desktop");
				rootNode.AppendChild(desktopProxyNode);
				Xml_Helper.AppendUpdateAttribute(xmlDoc, desktopProxyNode, "Key", DesktopManager.Manager.Application.GetKeyByType(desktop.GetType())); // у десктопа так же должен быть аттрибут Key
				Xml_Helper.AppendUpdateAttribute(xmlDoc, desktopProxyNode, "Version", desktop.CurrentVersion);
				Xml_Helper.AddUpdateValue(desktopProxyNode, "DesktopUID", desktop.DesktopUID);
			}
			
			var paramNode = Xml_Helper.FindOrAddNode(desktopProxyNode, "ConstructorParameters");

			desktop.SerializeConstructorParameters(paramNode);

			var desktopPropertyNode = Xml_Helper.FindOrAddNode(desktopProxyNode, "Properties");
			desktop.SerializeProperties(desktopPropertyNode);

			// SerializeDesktops uses the default false, so a stored "LogicProperties" node is left
			// as it was on ordinary saves.
			if (saveLogic)
			{
				var logicNode = Xml_Helper.FindOrAddNode(desktopProxyNode, "LogicProperties");
				HeirBaseClasses.WidgetLogicSerializer.Instance.SerializeLogicInNode(logicNode, desktop, isExport);
			}

		}

		/// <summary>
		/// Builds a standalone document holding one desktop element, always with logic included.
		/// </summary>
		public XmlDocument SerializeDesktopToXmlDocument (Desktop desktop, bool isExport)
		{
			XmlDocument xmlDoc = new XmlDocument();
			var xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
			xmlDoc.AppendChild(xmlDeclaration);

			var rootNode = xmlDoc.CreateElement("ExportDesktop");
			xmlDoc.AppendChild(rootNode);

			this.SerializeDesktop(desktop, rootNode, saveLogic: true, isExport: isExport);
			return xmlDoc;

		}
		/// <summary>
		/// A missing root or "Desktop" element, or any logged exception, returns an empty new
		/// Desktop, while an element that fails to deserialize returns null. Loading goes through
		/// the manager's factory, which may be a different instance.
		/// </summary>
		public Desktop? DeserializeDesktopFromXmlDocument(XmlDocument xmlDocument)
		{

			try
			{
				var rootNode = Xml_Helper.FindElement(xmlDocument, "ExportDesktop");
				if (rootNode == null)
				{
					return new Desktop();
				}
				var elementNode = Xml_Helper.FindElement(rootNode, "Desktop");
				if (elementNode == null)
				{
					return new Desktop();
				}

				return DesktopManager.Manager.DesktopFactory.DeserializeDesktop(elementNode);
			}
			catch (Exception e)
			{
				Logger.Settings.Logger.WriteLog(e);
			}
			return new Desktop();
		}

		/// <summary>
		/// Removes children whose UID matches no desktop, unless that UID is listed in
		/// UnserialisableObjects; children without a UID are kept. Removals are collected first so
		/// the child list is not changed while it is enumerated.
		/// </summary>
		private void refreshDesktopsNodes(XmlNode DesktopsNode, IEnumerable<Desktop> desktops)
		{
			if (DesktopsNode == null || desktops == null)
			{
				return;
			}

			var forRemoveNodes = new List<XmlNode>();

			foreach (XmlNode node in DesktopsNode)
			{
				var key = Xml_Helper.GetValueGuid(node, "DesktopUID");
				if (key.HasValue)
				{
					bool isNotExist = true;
					foreach (var desktop in desktops)
					{
						if (desktop.DesktopUID == key.Value)
						{
							isNotExist = false;
							break;
						}
					}
					if (isNotExist && !DesktopManager.Manager.UnserialisableObjects.Contains(key.Value))
					{
						forRemoveNodes.Add(node);
					}
				}

			}

			foreach (var node in forRemoveNodes)
			{
				DesktopsNode.RemoveChild(node);
			}
		}

		/// <summary>
		/// Returns the first direct "Desktop" child whose UID equals uid; a child without a UID
		/// never matches because the comparison is against a null Guid?.
		/// </summary>
		private XmlNode? tryFindDesktopByGuid(Guid uid, XmlNode rootNode)
		{
			foreach (XmlNode node in rootNode)
			{
				if (node.Name == "Desktop")
				{
					if (uid == Xml_Helper.GetValueGuid(node, "DesktopUID"))
					{
						return node;
					}
				}
			}
			return null;
		}
	}
}
