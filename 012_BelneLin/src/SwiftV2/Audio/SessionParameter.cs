/*
 * A parameter attached to a session: ParameterInfo stores the id as a byte, and Id here
 * reinterprets it as SessionParameters.
 */
using System.IO;

namespace BelneLin.SwiftV2.Audio
{
    public class SessionParameter : ParameterInfo
    {
        public SessionParameter(SessionParameters id, object value) : base((byte)id)
        {
            Value = value;
        }

        public SessionParameters Id => (SessionParameters)base.Id;

        public void Dump(TextWriter writer)
        {
            writer.WriteLine("Parameter[" + Id + "] = " + (Value ?? "NULL").ToString());
        }

    }
}
