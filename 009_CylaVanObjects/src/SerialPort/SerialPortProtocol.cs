/*
 * Serial port protocols: Text is zero and the default, Espa one.
 */
namespace CylaVan.Objects.SerialPort
{
    public enum SerialPortProtocol
    {
        Text,
        Espa
    }
}
