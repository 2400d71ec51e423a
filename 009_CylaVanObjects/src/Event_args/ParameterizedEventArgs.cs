/*
 * Generic event arguments carrying one, two or three values. Each arity extends the previous one,
 * so a handler expecting ParameterizedEventArgs<T> also accepts the two- and three-value forms
 * that share the same first type.
 */
using System;

namespace CylaVan.Objects.Event_args {
    public class ParameterizedEventArgs<T> : EventArgs  {
        public T Param1 { get; }
        public ParameterizedEventArgs(T param1) {
            Param1 = param1;
        }
    }
    public class ParameterizedEventArgs<T, S> : ParameterizedEventArgs<T> {
        public S Param2 { get; }
        public ParameterizedEventArgs(T param1, S param2) :base(param1) {
            Param2 = param2;
        }
    }
    public class ParameterizedEventArgs<T, S, O> : ParameterizedEventArgs<T, S> {
        public O Param3 { get; }
        public ParameterizedEventArgs(T param1, S param2, O param3) :base(param1, param2) {
            Param3 = param3;
        }
    }
}
