/*
 * Reports that a workflow command has finished on a device, together with its request id, result
 * and server task. Each value is passed once to the constructor and then exposed read-only.
 */
using System;
using CylaVan.Objects.Commands.Workflow;
using CylaVan.Objects.Devices;
using CylaVan.Objects.ServerTask;

namespace CylaVan.Objects.Event_args
{
    public class WorkflowCommandFinishedEventArgs : EventArgs
    {
        private int m_deviceId;
        private DeviceCommand m_command;
        private CommandResultBase m_result;
        private ServerTaskInfo m_task;
        private int m_requestId;

        /// <summary>
        /// The request id comes third, between the command and the result, so callers must keep
        /// this order; the two ints would not be caught if swapped.
        /// </summary>
        public WorkflowCommandFinishedEventArgs(int deviceId, DeviceCommand command, int requestId, CommandResultBase result, ServerTaskInfo task)
        {
            m_deviceId = deviceId;
            m_command = command;
            m_requestId = requestId;
            m_result = result;
            m_task = task;
        }

        public int DeviceId
        {
            get { return m_deviceId; }
        }

        public DeviceCommand Command
        {
            get { return m_command; }
        }

        public CommandResultBase Result
        {
            get { return m_result; }
        }

        public ServerTaskInfo Task
        {
            get { return m_task; }
        }

        public int RequestId
        {
            get { return m_requestId; }
        }
    }
}
