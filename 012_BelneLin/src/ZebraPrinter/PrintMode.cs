namespace BelneLin.ZebraPrinter
{
    /// <summary>
    /// Defines what will the printer do after printing each label.
    /// </summary>
    public enum PrintMode : byte
    {
        /// <summary>
        /// The printer will leave the printed label in the completion position and
        /// the next label will backfeed into the print position prior to printing.
        /// </summary>
        Rewind = 0x00,

        /// <summary>
        /// The printed label is presented. The operator must remove the label
        /// before the next label will print.
        /// </summary>
        PeelOff = 0x01,

        /// <summary>
        /// Causes the label to be removed and the backing to be torn off by hand.
        /// </summary>
        TearOff = 0x02,

        /// <summary>
        /// In this mode the printer will not print immediately, the firmware will
        /// wait until the appropriate cut command is sent. The cut commands are:
        /// ^CN – Cut Next Label, ^CW – Cut Now, or ^XB – Transfer Printer Control.
        /// </summary>
        Cutter = 0x03,

        /// <summary>
        /// Applies the printed label to its completion position in a continuous
        /// stream without pausing between. The next label is then backfed into the
        /// printing position.
        /// </summary>
        Applicator = 0x04,

        /// <summary>
        /// Label is positioned at the tear-off position after printing and
        /// backfeeds the label prior to printing.
        /// </summary>
        DelayedCut = 0x05,

        /// <summary>
        /// Radio-frequency identification
        /// </summary>
        Rfid = 0x09
    };
}
