using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;

namespace GALVETIX.Common.WPF.AttachedBehaviours
{
    /// <summary>
    /// Base class to create attached-behaviours for a <see cref="FrameworkElement"/>.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class FrameworkElementAttachedBehaviourBaseWr<T> where T : FrameworkElement
    {
        #region Properties

        /// <summary>
        /// The <see cref="T"/> to attach to.
        /// </summary>
        public T Element { get; private set; }

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes the attachment on the given <see cref="T"/>.
        /// </summary>
        protected FrameworkElementAttachedBehaviourBaseWr(T element)
        {
            Element = element;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called when attached to a <see cref="T"/>.
        /// </summary>
        protected virtual void OnAttach ()
        {
        }

        /// <summary>
        /// Called when detached from a <see cref="T"/>.
        /// </summary>
        protected virtual void OnDetach ()
        {
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Weak keys, so an element in this table is not kept alive by it, and its list goes once
        /// the element is collected. Being static in a generic class, there is one table per closed
        /// T.
        /// </summary>
        private static readonly ConditionalWeakTable<T, List<ValueObj>> s_table = new ConditionalWeakTable<T, List<ValueObj>>();

        /// <summary>
        /// Pairs an attachment instance with the GUID of its type, which is the lookup key within
        /// an element's list.
        /// </summary>
        private class ValueObj
        {
            public object Obj { get; set; }
            public Guid Type { get; set; }

            public ValueObj(object obj, Guid type)
            {
                this.Obj = obj;
                this.Type = type;
            }
        }
        /// <summary>
        /// Gets an instance of the given attachment which is attached to the given
        /// <see cref="T"/>.
        /// </summary>
        public static TAttachment Get<TAttachment> (T element, bool allowRegistration) where TAttachment : FrameworkElementAttachedBehaviourBaseWr<T>
        {
            if (element == null)
                throw new ArgumentNullException("element");

            TAttachment attachment = default(TAttachment);
            List<ValueObj> list;
            if(s_table.TryGetValue(element, out list))
            {
                foreach(ValueObj val in list)
                {
                    // The first entry with a matching type GUID wins; Attach never adds a second
                    // one for the same type.
                    if(val.Type == GetResourceKey<TAttachment>())
                    {
                        attachment = val.Obj as TAttachment;
                        break;
                    }
                }
            }
            // Without allowRegistration this returns null when nothing of that type is attached.
            if (allowRegistration && attachment == null)
                attachment = Attach<TAttachment>(element);

            return attachment;
        }

        /// <summary>
        /// Gets an instance of the given attachment which is attached to the given
        /// <see cref="T"/>.
        /// </summary>
        public static TAttachment Get<TAttachment> (T element) where TAttachment : FrameworkElementAttachedBehaviourBaseWr<T>
        {
            return Get<TAttachment>(element, false);
        }

        /// <summary>
        /// Attaches the given attached-behaviour to the given <see cref="T"/>.
        /// </summary>
        protected static TAttachment Attach<TAttachment> (T element) where TAttachment : FrameworkElementAttachedBehaviourBaseWr<T>
        {
            TAttachment attachment;
            // Attaching twice returns the existing instance, and OnAttach is not called again.
            if ((attachment = Get<TAttachment>(element)) != null)
                return attachment;

            // TAttachment needs a public constructor taking exactly one T, or Activator throws.
            attachment = (TAttachment)Activator.CreateInstance(typeof(TAttachment), element);
            // OnAttach runs before the instance is stored, so if it throws nothing is registered.
            attachment.OnAttach();
            ValueObj valObj = new ValueObj(attachment, GetResourceKey<TAttachment>());
            List<ValueObj> l;
            if (s_table.TryGetValue(element, out l)){
                l.Add(valObj);
            } else
            {
                s_table.Add(element, new List<ValueObj> { valObj });
            }

            return attachment;
        }

        /// <summary>
        /// Detaches the given attached-behaviour from the given <see cref="T"/>.
        /// </summary>
        protected static void Detach<TAttachment> (T element) where TAttachment : FrameworkElementAttachedBehaviourBaseWr<T>
        {
            var attachment = Get<TAttachment>(element);
            if (attachment != null)
            {
                attachment.OnDetach();
                List<ValueObj> l;
                if (s_table.TryGetValue(element, out l)) {
                    // Empty lists are removed so the table never holds an element with no
                    // attachments.
                    l.RemoveAll(x => x.Type == GetResourceKey<TAttachment>());
                    if(l.Count == 0)
                    {
                        s_table.Remove(element);
                    }
                }
                // Cleared only after OnDetach, which may still need Element to unhook handlers.
                attachment.Element = null;
            }
        }

        private static Guid GetResourceKey<TAttachment>()
            where TAttachment : FrameworkElementAttachedBehaviourBaseWr<T>
        {
            // Each attachment type gets one slot per element, keyed by its type GUID.
            return typeof(TAttachment).GUID;
        }

        #endregion
    }
}
