/*
 * Exception for a detected deadlock. Its message names the runtime type of the locked object, and
 * the second constructor adds the lock holder's and the current thread's call stacks.
 */
using System;

namespace BelneLin.Exceptions
{
    public class DeadlockException : Exception
    {
        public DeadlockException(object obj) 
            : base("Deadlock detected on object " + obj.GetType().FullName)
        {}

        public DeadlockException(object obj, string currStack, string lockStack)
            : base("Deadlock detected on object " + obj.GetType().FullName + 
                Environment.NewLine+ "Lock Thread CallStack: " +Environment.NewLine + lockStack +
                Environment.NewLine + "Curr Thread CallStack: " +Environment.NewLine + currStack + Environment.NewLine)
        { }
    }
}
