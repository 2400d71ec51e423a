/*
 * Wait future that runs the supplied Func on its worker thread and stores its result in Value,
 * which keeps its default until Work returns.
 */
using System;

namespace BelneLin.Extensions.ThreadingExtensions
{
    public class FunctionWaitFuture<TReturnValue> : WaitFutureBase
    {
        private readonly Func<TReturnValue> _work;

        public TReturnValue Value { get; private set; }

        public FunctionWaitFuture(Func<TReturnValue> work)
        {
            _work = work;
        }

        protected override void Work()
        {
            Value = _work();
        }
    }
}
