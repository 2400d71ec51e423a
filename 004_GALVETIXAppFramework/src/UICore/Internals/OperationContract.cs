namespace GALVETIX.AppFramework.UICore.Internals
{
    using System;

    public enum OperationContractStates
    {
        None,
        Queued,
        Executing,
        Done
    }

    /// <summary>One queued UI operation and how far it has got.</summary>
    public class OperationContract
    {
        private readonly Action<object> m_operation;

        public OperationContract(Action<object> operation)
        {
            m_operation = operation;
        }

        public OperationContractStates State { get; internal set; }

        internal void Execute(object parameter)
        {
            State = OperationContractStates.Executing;
            try
            {
                m_operation(parameter);
            }
            finally
            {
                State = OperationContractStates.Done;
            }
        }
    }
}
