/*
 * Builds conditions that look for a text in received data. Validate rejects a null or empty Data.
 * GetData packs the text with PackUnicodeString, and RenderParameters writes the header byte, then
 * the packed length minus one, then every packed byte except the last.
 */
using System.IO;
using BelneLin.Swift.Config;

namespace BelneLin.Swift.Conditions
{
    public class SwiftRxDataHasString : SwiftCondition
    {
        public string Data = "";
        public SwiftRxDataHasString() : base(SwiftConditionID.InsensetiveRxDataContainString)
        {
        }

        public override bool Validate(SwiftConfig cfg)
        {
            if (null == Data || 0 == Data.Length)
                return false;

            return base.Validate(cfg);
        }
		 
		 /// <summary>
		 /// This is virtual so a subclass can supply other bytes, but rendering still drops the
		 /// final byte of whatever it returns.
		 /// </summary>
		 protected virtual byte[] GetData()
        {
            MemoryStream ms = new MemoryStream();

            Formatter.PackUnicodeString(ms, Data);

            return ms.ToArray();
        }
        // -----------------------------------------------
        public override void RenderParameters(Stream stream, bool islast)
		{
            var data = GetData ();
			// ---------------------------------------------
			stream.WriteByte(islast ? (byte)ConditionID : (byte)((byte)ConditionID | 0x80));
            Formatter.PackU32var(stream, (uint)(data.Length -1));
            stream.Write (data, 0, data.Length - 1);
			// ---------------------------------------------
		}
        // ---------------------------------------------          		
    }

    /// <summary>
    /// Keeps the same encoding and validation but replaces the condition ID after the base
    /// constructor has set its own.
    /// </summary>
    public class SwiftRxDataHasStringWAutoInc : SwiftRxDataHasString
    {
        public SwiftRxDataHasStringWAutoInc() : base()
        { 
            ConditionID = SwiftConditionID.FindSubArrayInRxDataWAutoInc;
        }
    }
}
