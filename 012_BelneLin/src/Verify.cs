// ReSharper disable once CheckNamespace

namespace BelneLin
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    /// <summary>
    ///     Alternative approach without obsolete
    /// </summary>
    public static class VerifyArgument
    {
        /// <summary>
        /// The exception is built by reflection, so TException needs a public constructor taking
        /// one string, otherwise Activator throws MissingMethodException instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void Require<TException>(bool condition, string message) where TException : ArgumentException
        {
            // For ArgumentNullException and ArgumentOutOfRangeException the one-string constructor
            // takes a parameter name, so message ends up as ParamName, not as Message.
            if (!condition)
            {
                // ReSharper disable once PossibleNullReferenceException
                throw (TException) Activator.CreateInstance(typeof(TException), message);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void Require<TException>(bool condition) where TException : ArgumentException
        {
            // The null string is wrapped into a one-element argument array, so the same one-string
            // constructor is chosen with a null value.
            Require<TException>(condition, null!);
        }


        /// <summary>
        ///     Checks if the specified <paramref name="value" /> is not default.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsNotDefault(object value)
        {
            // Despite the name this only tests for null; a boxed default value such as 0 passes.
            Require<ArgumentNullException>(value != null);
        }

        /// <summary>
        ///     Checks if the specified <paramref name="value" /> is not null.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsNotNull(object value)
        {
            Require<ArgumentNullException>(value != null);
        }

        /// <summary>
        ///     Checks if the specified <paramref name="value" /> is not null and not empty.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsNotNullOrEmpty(string value)
        {
            Require<ArgumentNullException>(!string.IsNullOrEmpty(value));
        }

        /// <summary>
        ///     Checks if the specified <paramref name="value" /> is above the <paramref name="lowest" />.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsAbove(int value, int lowest)
        {
            // The comparison is strict, so IsAbove(0, 0) throws while IsAbove(1, 0) passes.
            Require<ArgumentOutOfRangeException>(value > lowest);
        }

        /// <summary>
        ///     Checks if the specified <paramref name="value" /> is above the <paramref name="lowest" />.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsAbove(long value, long lowest)
        {
            Require<ArgumentOutOfRangeException>(value > lowest);
        }

        /// <summary>
        ///     Checks if the specified <paramref name="value" /> is not default.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsNotDefault(Guid value)
        {
            // Only Guid.Empty fails; any other Guid passes.
            Require<ArgumentOutOfRangeException>(value != Guid.Empty);
        }
    }

    /// <summary>
    /// Unlike VerifyArgument, the constraint allows any exception type, so callers choose whether a
    /// failure reads as an argument error or some other condition.
    /// </summary>
    public static class Verify
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void Require<TException>(bool condition, string message) where TException : Exception
        {
            // The exception is always constructed through the one-string constructor, so
            // TException without one fails with MissingMethodException rather than the intended
            // type.
            if (!condition)
            {
                // ReSharper disable once PossibleNullReferenceException
                throw (TException) Activator.CreateInstance(typeof(TException), message);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void Require<TException>(bool condition) where TException : Exception
        {
            Require<TException>(condition, null!);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsNotNullOrEmpty<TException>(string value) where TException : Exception
        {
            Require<TException>(!string.IsNullOrEmpty(value));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsNotNullOrEmpty<TException>(string value, string message) where TException : Exception
        {
            Require<TException>(!string.IsNullOrEmpty(value), message);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsNotNull<TException>(object value) where TException : Exception
        {
            // Only null is tested; an empty string or empty collection passes.
            Require<TException>(value != null);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsNotNull<TException>(params object[] @params) where TException : Exception
        {
            // An empty array passes; a null array itself throws NullReferenceException from the
            // loop, and the first null element stops the check.
            foreach (var param in @params)
            {
                Require<TException>(param != null);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void IsNotNull<TException>(object value, string message) where TException : Exception
        {
            Require<TException>(value != null, message);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void ArgumentIsNotNull(object value)
        {
            // ArgumentNullException receives no parameter name here, so the thrown exception
            // carries only its default message.
            Require<ArgumentNullException>(value != null);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void ArgumentIsNotNull(object value, string message)
        {
            // This message is passed to the one-string constructor of ArgumentNullException, so it
            // becomes the parameter name.
            Require<ArgumentNullException>(value != null, message);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void ArgumentIsNotNullOrEmpty(string value)
        {
            // An empty string also throws ArgumentNullException, not ArgumentException.
            Require<ArgumentNullException>(!string.IsNullOrEmpty(value));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static void ArgumentIsNotNullOrEmpty(string value, string message)
        {
            Require<ArgumentNullException>(!string.IsNullOrEmpty(value), message);
        }
    }

    /// <summary>
    ///     Same API, but uses Conditional so that the particular DEBUG compiler flag must be set, otherwise the Require
    ///     statement will be stripped.
    ///     This library defines DEBUG, so if it is the debug build (default debug & release config), the checks will be done.
    ///     However, if the consuming library does not define DEBUG and is doing a debug build, you might be in trouble.
    ///     Read up on Conditional Method to understand specifics.
    /// </summary>
    public static class DebugVerify
    {
        /// <summary>
        /// Conditional removes the call in any caller compiled without DEBUG, and the arguments are
        /// then not evaluated either, so they must have no side effects that code relies on.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void Require<TException>(bool condition, string message) where TException : Exception
        {
            // When the check does run, a failure throws exactly as Verify.Require does, including
            // the need for a one-string constructor.
            if (!condition)
            {
                // ReSharper disable once PossibleNullReferenceException
                throw (TException) Activator.CreateInstance(typeof(TException), message);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void Require<TException>(bool condition) where TException : Exception
        {
            // This call stays inside the class, so it is compiled into the library whenever the
            // overload above is called.
            Require<TException>(condition, null!);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void IsNotNullOrEmpty<TException>(string value) where TException : Exception
        {
            Require<TException>(!string.IsNullOrEmpty(value));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void IsNotNullOrEmpty<TException>(string value, string message) where TException : Exception
        {
            Require<TException>(!string.IsNullOrEmpty(value), message);
        }


        /// <summary>
        ///     Checks if the specified value is not null.
        /// </summary>
        /// <param name="value">The value.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void IsNotNull<TException>(object value) where TException : Exception
        {
            Require<TException>(value != null);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void IsNotNull<TException>(object value, string message) where TException : Exception
        {
            Require<TException>(value != null, message);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void ArgumentIsNotNull(object value)
        {
            // In builds without DEBUG a null passes silently here, so production code must not
            // depend on this check.
            Require<ArgumentNullException>(value != null);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void ArgumentIsNotNull(object value, string message)
        {
            Require<ArgumentNullException>(value != null, message);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void ArgumentIsNotNullOrEmpty(string value)
        {
            // Both null and empty strings throw ArgumentNullException when the check is compiled
            // in.
            Require<ArgumentNullException>(!string.IsNullOrEmpty(value));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void ArgumentIsNotNullOrEmpty(string value, string message)
        {
            Require<ArgumentNullException>(!string.IsNullOrEmpty(value), message);
        }
    }
}
