/*
 * Writes a text-display command to the stream as a header byte, followed by the display time, the
 * variable number and the text, in that order.
 */
using BelneLin.Swift.Data;
using System.IO;

namespace BelneLin.Swift.Functions
{
    /// <summary>
    /// Wyświetla tekst.
    /// </summary>
	public class SwiftPrintExTextFun : SwiftFun
	{
		public byte		DisplayRegion		= 1;
		public ushort	TimedDisplay		= 10;
		public TGlobalVariable	Param		= TGlobalVariable.UserVariable1;
		public string	Text				= "param %d";

		public SwiftPrintExTextFun() : base(SwiftFun.SwiftFunID.PrintExText)
		{

		}

		public override void RenderParameters(Stream stream)
		{
			// FunID takes the low bits and DisplayRegion starts at bit 5, so region 1 adds 32 to
			// the byte.
			stream.WriteByte((byte)((uint)FunID | ((uint)DisplayRegion << 5)));
			Formatter.PackU32var(stream, (uint)TimedDisplay);
			Formatter.PackU32var(stream, (uint)(byte)Param);
            Formatter.PackUnicodeString(stream, Text);
        }
	}
}
