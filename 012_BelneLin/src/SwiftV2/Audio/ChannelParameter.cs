/*
 * A parameter attached to a channel: ParameterInfo stores the id as a byte, and Id here
 * reinterprets it as ChannelParameters.
 */
using System.IO;

namespace BelneLin.SwiftV2.Audio
{
    public class ChannelParameter : ParameterInfo
    {
        public ChannelParameter(ChannelParameters id, object value) : base((byte)id)
        {
            Value = value;
        }

        public ChannelParameters Id => (ChannelParameters)base.Id;

        public void Dump(TextWriter writer)
        {
            writer.WriteLine("Parameter[" + Id + "] = " + (Value ?? "NULL").ToString());
        }

    }
}
