/*
 * Writes an option-board feature condition. The output is a header byte (the condition ID, with
 * 0x80 added unless it is last), then the selected feature number packed with PackU32var.
 */
using System.IO;

namespace BelneLin.Swift.Conditions
{
    public class SwiftOptionBoardFeaturesCondition: SwiftCondition
    {
        public enum OptionBoardFeature: ushort
        {
            /// <summary>
            /// Features are numbered 1 to 6, and that number is the value rendered.
            /// </summary>
            OptionBoardFeature1 = 1,
            OptionBoardFeature2 = 2,
            OptionBoardFeature3 = 3,
            OptionBoardFeature4 = 4,
            OptionBoardFeature5 = 5,
            OptionBoardFeature6 = 6
        }

        /// <summary>
        /// Defaults to feature 1, so a new condition renders parameter 1.
        /// </summary>
        public OptionBoardFeature Feature = OptionBoardFeature.OptionBoardFeature1;
        //*******************************
        public SwiftOptionBoardFeaturesCondition(): base(SwiftConditionID.Swift_OptionBoardFeatures)
        {
        }
        // ---------------------------------------------
        public override void RenderParameters(Stream stream, bool islast)
        {
            // ---------------------------------------------
           stream.WriteByte(islast ? (byte)ConditionID : (byte)((byte)ConditionID | 0x80));
            Formatter.PackU32var(stream, (ushort)Feature);
            // ---------------------------------------------
        }
        // ---------------------------------------------             		
	}
}
