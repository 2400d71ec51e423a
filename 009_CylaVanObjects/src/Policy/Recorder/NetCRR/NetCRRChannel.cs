/*
 * Recorder channel with no members beyond those inherited from ObjectBase.
 */
namespace CylaVan.Objects.Policy.Recorder.NetCRR
{
    public class NetCRRChannel : ObjectBase
    {
        public NetCRRChannel()
        {
        }
    }
}
