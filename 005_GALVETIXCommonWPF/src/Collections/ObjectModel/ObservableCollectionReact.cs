/*
 * Extends the item-watching collection with a user hook that runs on every item property change,
 * and with an Edit scope that silences the collection during batch edits. Edit returns a
 * disposable: creating it starts the edit and disposing it ends the edit, so it is meant for a
 * using block.
 */
using GALVETIX.Common.WPF.Interfaces;
using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GALVETIX.Common.WPF.Collections.ObjectModel
{
    /// <summary>
    /// Коллекция с реакцией на изменение внутреннего состояния
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObservableCollectionReact<T> : ObservableCollectionEx<T>, IObservableCollectionReact, IUsingEdit
        where T : INotifyPropertyChanged
    {
        bool _suppressOnCollectionChanged;

        /// <summary>
        /// Наследуемый обработчик для замены
        /// </summary>
        public EventHandler CustomHandler { get; set; }

        /// <summary>
        /// Ожидается, что наследник если захочет, то заменит вызов и будет дергать
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void ContainedElementChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e);
            // CustomHandler receives the item's PropertyChangedEventArgs as both sender and args;
            // the changed item itself is not passed.
            CustomHandler?.Invoke(e, e);
        }
      
        public IDisposable Edit
        {
            // Each read of Edit starts a new edit immediately, since the Wrapper constructor calls
            // BeginEdit.
            get { return new Wrapper(BeginEdit, EndEdit); }
        }

        /// <summary>
        /// All items are unsubscribed. Because the suppressed OnCollectionChanged skips the base
        /// class, items added during the edit are not subscribed either, and EndEdit subscribes
        /// whatever the collection then holds.
        /// </summary>
        void BeginEdit()
        {
            _suppressOnCollectionChanged = true;
            UnSubscribeAll();
        }

        void EndEdit()
        {
            _suppressOnCollectionChanged = false;
            SubscribeAll();
            // One Reset replaces all the change events dropped during the edit.
            Refresh();
        }

        private void UnSubscribeAll()
        {
            foreach (T item in this)
            {
                item.PropertyChanged -= ContainedElementChanged;
            }
        }

        private void SubscribeAll()
        {
            foreach (T item in this)
            {
                item.PropertyChanged += ContainedElementChanged;
            }
        }

        private void Refresh()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Skipping base also skips ObservableCollectionEx's per-item subscription work, which
        /// BeginEdit and EndEdit cover instead.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressOnCollectionChanged)
                base.OnCollectionChanged(e);
        }

        class Wrapper : IDisposable
        {
            readonly Action m_end;

            public Wrapper(Action begin, Action end)
            {
                m_end = end;
                begin();
            }

            public void Dispose()
            {
                m_end();
            }
        }
    }
}
