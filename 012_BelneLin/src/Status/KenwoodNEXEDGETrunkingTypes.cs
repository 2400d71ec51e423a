/*
 * Kenwood NEXEDGE trunking codes stored as a byte; each summary gives the value in four binary
 * digits, e.g. 2 is 0010.
 */
namespace BelneLin.Status
{
    public enum KenwoodNEXEDGETrunkingTypes : byte
    {
        /// <summary>
        /// 0000
        /// </summary>
        TransmissionTrunked = 0,

        /// <summary>
        /// 0001
        /// </summary>
        MessageTrunked = 1,

        /// <summary>
        /// Сообщения+ 
        /// 0010
        /// </summary>
        MesageTrunkedEnchanced = 2
    }
}
