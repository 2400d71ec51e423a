/*
 * Base for messages sent to a call box: the direction is fixed to outgoing, and subclasses build
 * the wire text in GetText.
 */
using BelneLin.Common;

namespace CylaVan.Objects.Map.SosCallBox
{
    public abstract class BaseSosCallBoxOutgoing : BaseSosCallBox
    {
        protected BaseSosCallBoxOutgoing(System.IO.BinaryReader reader) : base(reader) { }
        protected BaseSosCallBoxOutgoing(string boxNumber) : base(boxNumber) { }

        public abstract string GetText();

        public override ObjectType ObjectType => ObjectType.SOS;

        public override bool IsOutgoing => true;
    }
}
