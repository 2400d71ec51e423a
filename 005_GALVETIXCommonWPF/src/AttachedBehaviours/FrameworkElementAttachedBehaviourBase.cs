using System;
using System.Windows;

namespace GALVETIX.Common.WPF.AttachedBehaviours
{
    /// <summary>
    /// Base class to create attached-behaviours for a <see cref="FrameworkElement"/>.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class FrameworkElementAttachedBehaviourBase<T> where T : FrameworkElement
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
        protected FrameworkElementAttachedBehaviourBase(T element)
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
        /// Gets an instance of the given attachment which is attached to the given
        /// <see cref="T"/>.
        /// </summary>
        public static TAttachment Get<TAttachment> (T element, bool allowRegistration) where TAttachment : FrameworkElementAttachedBehaviourBase<T>
        {
            if (element == null)
                throw new ArgumentNullException("element");

            // Attachments live in the element's own Resources under the type GUID. The 'as' cast
            // yields null when the key is absent or holds something else.
            TAttachment attachment = element.Resources[GetResourceKey<TAttachment>()] as TAttachment;

            if (allowRegistration && attachment == null)
                attachment = Attach<TAttachment>(element);

            return attachment;
        }

        /// <summary>
        /// Gets an instance of the given attachment which is attached to the given
        /// <see cref="T"/>.
        /// </summary>
        public static TAttachment Get<TAttachment> (T element) where TAttachment : FrameworkElementAttachedBehaviourBase<T>
        {
            return Get<TAttachment>(element, false);
        }

        /// <summary>
        /// Attaches the given attached-behaviour to the given <see cref="T"/>.
        /// </summary>
        protected static TAttachment Attach<TAttachment> (T element) where TAttachment : FrameworkElementAttachedBehaviourBase<T>
        {
            TAttachment attachment;
            // Attaching twice returns the existing instance, and OnAttach is not called again.
            if ((attachment = Get<TAttachment>(element)) != null)
                return attachment;

            // TAttachment needs a public constructor taking exactly one T, or Activator throws.
            attachment = (TAttachment)Activator.CreateInstance(typeof(TAttachment), element);
            attachment.OnAttach();
            // Stored only after OnAttach succeeds, so a throwing OnAttach leaves no resource
            // behind.
            element.Resources.Add(GetResourceKey<TAttachment>(), attachment);

            return attachment;
        }

        /// <summary>
        /// Detaches the given attached-behaviour from the given <see cref="T"/>.
        /// </summary>
        protected static void Detach<TAttachment> (T element) where TAttachment : FrameworkElementAttachedBehaviourBase<T>
        {
            var attachment = Get<TAttachment>(element);
            if (attachment != null)
            {
                attachment.OnDetach();
                element.Resources.Remove(GetResourceKey<TAttachment>());
                // Cleared only after OnDetach, which may still need Element to unhook handlers.
                attachment.Element = null;
            }
        }

        /// <summary>
        /// Returned as object because Resources keys are objects; a boxed Guid still matches by
        /// value.
        /// </summary>
        private static object GetResourceKey<TAttachment>()
            where TAttachment : FrameworkElementAttachedBehaviourBase<T>
        {
            return typeof(TAttachment).GUID;
        }

        #endregion
    }
}
