/*
 * Protocol choices Text, Sia and Sigma, numbered 0 to 2.
 */
namespace CylaVan.Objects.ExternalConnections
{
    public enum ExternalConnectionProtocol { Text, Sia, Sigma }
}
