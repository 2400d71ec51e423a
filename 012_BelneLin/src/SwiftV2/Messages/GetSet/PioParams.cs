using BelneLin.Swift.Data;

namespace BelneLin.SwiftV2.Messages.GetSet
{
    /// <summary>
    /// Pin I/O event masks: which input and output pin changes make the device transfer a report
    /// now, add one to the next report, or transfer it extended. Slot i holds the mask of bit i of
    /// PioParamsMask; a null slot is not present.
    /// </summary>
    public class PioParams : SwiftVar32Params
    {
        public PioParams() { }

        public PioParams(ActionMask action) : base(action) { }

        public PioParams(byte[] data, ref int offset) : base(data, ref offset) { }

        private SwiftInputPins? GetIn(PioParamsMask slot) => (SwiftInputPins?)(int?)m_iParams[Index(slot)];
        private void SetIn(PioParamsMask slot, SwiftInputPins? value) => m_iParams[Index(slot)] = (uint?)(int?)value;
        private SwiftOutputPins? GetOut(PioParamsMask slot) => (SwiftOutputPins?)m_iParams[Index(slot)];
        private void SetOut(PioParamsMask slot, SwiftOutputPins? value) => m_iParams[Index(slot)] = (uint?)value;

        private static int Index(PioParamsMask slot)
        {
            int i = 0;
            for (var bit = (uint)slot; bit > 1; bit >>= 1) i++;
            return i;
        }

        public SwiftInputPins? InputEventForExTransferMask { get => GetIn(PioParamsMask.InputEventForExTransferMask); set => SetIn(PioParamsMask.InputEventForExTransferMask, value); }
        public SwiftInputPins? InputEventForTransferMask { get => GetIn(PioParamsMask.InputEventForTransferMask); set => SetIn(PioParamsMask.InputEventForTransferMask, value); }
        public SwiftInputPins? InputEventForIncToReportMask { get => GetIn(PioParamsMask.InputEventForIncToReportMask); set => SetIn(PioParamsMask.InputEventForIncToReportMask, value); }
        public SwiftInputPins? InputOffEventForExTransferMask { get => GetIn(PioParamsMask.InputOffEventForExTransferMask); set => SetIn(PioParamsMask.InputOffEventForExTransferMask, value); }
        public SwiftInputPins? InputOffEventForTransferMask { get => GetIn(PioParamsMask.InputOffEventForTransferMask); set => SetIn(PioParamsMask.InputOffEventForTransferMask, value); }
        public SwiftInputPins? InputOffEventForIncToReportMask { get => GetIn(PioParamsMask.InputOffEventForIncToReportMask); set => SetIn(PioParamsMask.InputOffEventForIncToReportMask, value); }
        public SwiftOutputPins? OutputEventForExTransferMask { get => GetOut(PioParamsMask.OutputEventForExTransferMask); set => SetOut(PioParamsMask.OutputEventForExTransferMask, value); }
        public SwiftOutputPins? OutputEventForTransferMask { get => GetOut(PioParamsMask.OutputEventForTransferMask); set => SetOut(PioParamsMask.OutputEventForTransferMask, value); }
        public SwiftOutputPins? OutputEventForIncToReportMask { get => GetOut(PioParamsMask.OutputEventForIncToReportMask); set => SetOut(PioParamsMask.OutputEventForIncToReportMask, value); }
        public SwiftOutputPins? OutputOffEventForExTransferMask { get => GetOut(PioParamsMask.OutputOffEventForExTransferMask); set => SetOut(PioParamsMask.OutputOffEventForExTransferMask, value); }
        public SwiftOutputPins? OutputOffEventForTransferMask { get => GetOut(PioParamsMask.OutputOffEventForTransferMask); set => SetOut(PioParamsMask.OutputOffEventForTransferMask, value); }
        public SwiftOutputPins? OutputOffEventForIncToReportMask { get => GetOut(PioParamsMask.OutputOffEventForIncToReportMask); set => SetOut(PioParamsMask.OutputOffEventForIncToReportMask, value); }

        /// <summary>
        /// No pin event triggers anything.
        /// </summary>
        public void SetDefault()
        {
            foreach (PioParamsMask slot in System.Enum.GetValues(typeof(PioParamsMask)))
                m_iParams[Index(slot)] = 0;
        }
    }
}
