/*
 * Builds the message for a lock wait that timed out. The message holds the locked object's full
 * type name, an optional description and up to two call stacks, and any stack block is left out
 * when its string is null. The lock helpers in this namespace throw it when a wait runs past its
 * timeout.
 */
using System;

namespace GALVETIX.Lock
{
    public class DeadlockException : Exception
    {
        /// <summary>
        /// obj must not be null, because its type name is read while the base message is being
        /// built.
        /// </summary>
        public DeadlockException( object obj ) : base( "Deadlock detected on object " + obj.GetType().FullName )
        {
        }// DeadlockException

        public DeadlockException( object obj, string description ) : base( "Deadlock detected on object " + obj.GetType().FullName + ": " + description )
        {
        }// DeadlockException

        /// <param name="obj">The obj.</param>
        /// <param name="currStack">The current stack.</param>
        /// <param name="lockStack">The lock stack.</param>
        public DeadlockException( object obj, string currStack, string lockStack )
            : base( "Deadlock detected on object " + obj.GetType().FullName + Environment.NewLine +
                   ( ( lockStack == null ) ? String.Empty : "Lock Thread CallStack: " + Environment.NewLine + lockStack + Environment.NewLine ) +
                   ( ( currStack == null ) ? String.Empty : "Curr Thread CallStack: " + Environment.NewLine + currStack + Environment.NewLine ) )
        {
        }// DeadlockException

        /// <param name="obj">The obj.</param>
        /// <param name="description">The description.</param>
        /// <param name="currStack">The current stack.</param>
        /// <param name="lockStack">The lock stack.</param>
        public DeadlockException( object obj, string description, string currStack, string lockStack )
            : base( "Deadlock detected on object " + obj.GetType().FullName + ": " + description + Environment.NewLine +
                    ( ( lockStack == null ) ? String.Empty : "Lock Thread CallStack: " + Environment.NewLine + lockStack + Environment.NewLine ) +
                    ( ( currStack == null ) ? String.Empty : "Curr Thread CallStack: " + Environment.NewLine + currStack + Environment.NewLine ) )
        {
        }// DeadlockException
    }// DeadlockException
}
