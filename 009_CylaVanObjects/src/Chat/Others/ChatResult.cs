/*
 * Extends Result with a session Guid and a settable execution time.
 */
using System;

namespace CylaVan.Objects.Chat.Others
{
    public class ChatResult<TResult> : Result<TResult>
    {
        public Guid Session { get; }
        public TimeSpan ExecutionTime { get; set; }

        public ChatResult()
            : this(default) { }

        /// <summary>
        /// A null or empty session is replaced with a new Guid; the parameterless constructor
        /// passes null, so it always gets a fresh one.
        /// </summary>
        public ChatResult(Guid? session) => Session = (session is null || session == Guid.Empty) ? Guid.NewGuid() : session.Value;
    }
}
