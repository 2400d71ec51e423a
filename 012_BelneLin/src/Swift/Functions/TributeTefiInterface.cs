using System;

namespace BelneLin.Swift.Functions
{
    /// <summary>
    /// Stored in one byte; with no explicit values, members take 0, 1, 2 in declaration order, so
    /// reordering changes the encoded value.
    /// </summary>
    public enum TArithmeticType : byte
    {     
        Unary,
        WConst,
        WVariable
    }

    /// <summary>
    /// Members are numbered 0 to 4 by position. Inserting or reordering one shifts every later
    /// value.
    /// </summary>
    public enum TControl : byte
    {
        SaveToMemory,
        AddToReport,
        AddToReportAndTransmit,
        AddToReportAndPriorityTransmit,
        AddToReportAndImmediatelyTransmit
    }

    /// <summary>
    /// Numbering starts at 1, so a zero value matches no member. Every later member follows by
    /// position: Byte is 6 and Dec_8Char is 25.
    /// </summary>
    public enum TPackAlgorithm
    {
        /// <summary>
        /// Uintvar
        /// </summary>
        Uintvar = 1,
        /// <summary>
        /// Sintvar
        /// </summary>
        Sintvar,
        /// <summary>
        /// Big Endian - 4 bytes
        /// </summary>
        BeUInt32,
        /// <summary>
        /// Big Endian - 3 bytes
        /// </summary>
        BeUInt24,
        /// <summary>
        /// Big Endian - 2 bytes
        /// </summary>
        BeUInt16,
        Byte,
        /// <summary>
        /// Little Endian - 4 bytes
        /// </summary>
        LeUInt32,
        /// <summary>
        /// Little Endian - 3 bytes
        /// </summary>
        LeUInt24,
        /// <summary>
        /// Little Endian - 2 bytes
        /// </summary>
        LeUInt16,
        Hex_1Char,
        Hex_2Char,
        Hex_3Char,
        Hex_4Char,
        Hex_5Char,
        Hex_6Char,
        Hex_7Char,
        Hex_8Char,
        Dec_1Char,
        Dec_2Char,
        Dec_3Char,
        Dec_4Char,
        Dec_5Char,
        Dec_6Char,
        Dec_7Char,
        Dec_8Char
    }
}
