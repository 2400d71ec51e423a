/*
 * Byte-sized import status codes numbered from 1, so 0 has no name.
 */
namespace CylaVan.Objects.Commands.BeaconFirebird
{
    public enum ImportBeaconFirebirdCommand : byte
    {
        Progress = 1,
        End,
        Error
    }
}
