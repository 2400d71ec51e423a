/*
 * Wait future that runs the supplied Action on its worker thread and produces no result value.
 */
using System;

namespace BelneLin.Extensions.ThreadingExtensions
{
    public class ActionWaitFuture : WaitFutureBase
    {
        private readonly Action _work;

        public ActionWaitFuture(Action work)
        {
            _work = work;
        }

        protected override void Work()
        {
            _work();
        }
    }
}
