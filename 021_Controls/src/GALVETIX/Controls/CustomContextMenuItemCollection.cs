/*
 * Keeps the ordered list of menu rows and repeats every change on the owning form through its
 * Internal methods, so the list and the form's rows stay in step. The overloads that take or build
 * a CustomContextMenuItem first copy the owner's font, icon size, spacing and padding into it and
 * call ApplyStyle. A plain Control is added as it is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    public class CustomContextMenuItemCollection
    {
        private readonly CustomContextMenuForm owner;
        private readonly List<Control> _items = new List<Control>();

        public CustomContextMenuItemCollection(CustomContextMenuForm owner)
        {
            // A null owner is rejected here, so later calls can use it without checking.
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
        }

        public int Count => _items.Count;
        public Control this[int index] => _items[index];

        public void Add(string text, Image icon = null, EventHandler onClick = null, bool suppressOwnerActivation = false)
        {
            // The parameterless constructor is used here, so onClick is attached as is and still
            // runs when the item is disabled.
            var item = new CustomContextMenuItem {
                Text = text,
                Icon = icon,
                ItemFont = owner.ItemFont,
                IconSize = owner.IconSize,
                IconTextSpacing = owner.IconTextSpace,
                ItemPadding = owner.ItemPadding,
                SuppressOwnerActivation = suppressOwnerActivation
            };
            item.ApplyStyle();
            if (onClick != null) item.Click += onClick;
            _items.Add(item);
            owner.InternalAdd(item);
        }
        /// <summary>
        /// Passing a CustomContextMenuItem picks this overload over Add(Control), so it gets the
        /// owner's styling; there is no null check here.
        /// </summary>
        public void Add(CustomContextMenuItem item)
        {
            item.ItemFont = owner.ItemFont;
            item.IconSize = owner.IconSize;
            item.IconTextSpacing = owner.IconTextSpace;
            item.ItemPadding = owner.ItemPadding;
            item.ApplyStyle();
            _items.Add(item);
            owner.InternalAdd(item);
        }

        public void Add(Control item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            _items.Add(item);
            owner.InternalAdd(item);
        }

        public void Insert(int index, Control item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            // An out-of-range index throws from List.Insert before the owner is called, so the two
            // stay consistent.
            _items.Insert(index, item);
            owner.InternalInsert(index, item);
        }

        public bool Remove(Control item)
        {
            // The owner is told only when the control was in the list; removing an unknown control
            // returns false and changes nothing.
            if (_items.Remove(item))
            {
                owner.InternalRemove(item);
                return true;
            }
            return false;
        }

        public void Clear()
        {
            _items.Clear();
            owner.InternalClear();
        }

        public IEnumerator<Control> GetEnumerator() => _items.GetEnumerator();
    }
}
