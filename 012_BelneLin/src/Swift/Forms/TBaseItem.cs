using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BelneLin.Swift.Forms
{
    /// <summary>
    /// Node of a device form: menus, wizards and editors are built as trees, turned into chains
    /// of items (ToItem) and flattened into the item list that is uploaded (PrepareItemsArray).
    /// </summary>
    [XmlInclude(typeof(TItem)), XmlInclude(typeof(TMenuItem)), XmlInclude(typeof(TWizard)),
     XmlInclude(typeof(TNumEditorItem)), XmlInclude(typeof(TTxtEditorItem)), XmlInclude(typeof(TPswdEditorItem))]
    public abstract class TBaseItem
    {
        /// <summary>
        /// The item that follows this one in its chain.
        /// </summary>
        [XmlIgnore]
        public TBaseItem m_NextItem;

        [XmlAttribute]
        public int ID;

        [XmlAttribute]
        public string Alias = string.Empty;

        [XmlIgnore]
        public TBaseItem Parent { get; private set; }

        public virtual ItemType GetItemType()
        {
            return ItemType.Simple;
        }

        public virtual TBaseItem ToItem()
        {
            return this;
        }

        public virtual bool HasChildren
        {
            get { return false; }
        }

        public virtual List<TBaseItem> Children
        {
            get { return null; }
        }

        public void AddNextItem(TBaseItem item)
        {
            m_NextItem = item;
        }

        public abstract void AddItemsToList(List<TBaseItem> items);

        public abstract void SetNextIndex(int index);

        public abstract void RenderParameters(Stream stream);

        /// <summary>
        /// The flat upload order: this item first, then what AddItemsToList adds.
        /// </summary>
        public List<TBaseItem> PrepareItemsArray()
        {
            var items = new List<TBaseItem> { this };
            AddItemsToList(items);
            return items;
        }

        /// <summary>
        /// Rebuilds the parent links of this subtree.
        /// </summary>
        public void setParent(TBaseItem parent)
        {
            Parent = parent;
            if (HasChildren)
            {
                foreach (TBaseItem child in Children)
                    child.setParent(this);
            }
        }
    }
}
