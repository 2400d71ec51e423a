/*
 * Signature for ClientStatusChanged handlers on INetworkClient, taking the sender and
 * INetworkClientEventArgs.
 */
namespace GALVETIX.Network
{
    public delegate void INetworkClientEventHandler(object sender, INetworkClientEventArgs args);
}
