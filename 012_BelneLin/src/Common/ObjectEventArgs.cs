using System;

namespace BelneLin.Common
{
    /// <summary>
    /// Event data carrying one object.
    /// </summary>
    public class ObjectEventArgs<T> : EventArgs
    {
        public ObjectEventArgs(T obj)
        {
            Object = obj;
        }

        /// <summary>With the id of the request the object answers.</summary>
        public ObjectEventArgs(T obj, int id)
            : this(obj)
        {
            Id = id;
        }

        public T Object { get; }

        public int Id { get; }
    }

    /// <summary>
    /// Raising of events whose handlers may be null.
    /// </summary>
    public static class ActivatorHelper
    {
        /// <summary>Calls the handler when there is one.</summary>
        public static void RaiseEvent<T>(this EventHandler<T> handler, object sender, T args)
        {
            handler?.Invoke(sender, args);
        }

        public static void RaiseEvent(this EventHandler handler, object sender, EventArgs args)
        {
            handler?.Invoke(sender, args);
        }
    }

    /// <summary>
    /// Fluent helpers on any object.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>Runs the action on the object and returns the object, for use in expressions.</summary>
        public static T Self<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }
    }
}
