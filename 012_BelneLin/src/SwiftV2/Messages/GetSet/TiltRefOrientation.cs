/*
 * Holds a three-axis integer tilt reference, which defaults to zeros and formats as "X, Y, Z".
 */
namespace BelneLin.SwiftV2.Messages.GetSet
{
    public class TiltRefOrientation
    {
        public TiltRefOrientation()
        {
            X = 0;
            Y = 0;
            Z = 0;
        }

        public TiltRefOrientation(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public int Z { get; set; }

        /// <summary>
        /// For example, X=1, Y=-2 and Z=3 gives "1, -2, 3".
        /// </summary>
        public override string ToString()
        {
            return $"{X}, {Y}, {Z}";
        }
    }
}
