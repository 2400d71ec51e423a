/*
 * Asks for a radio user to be assigned to a device, with a behavior choice. The payload is three
 * 4-byte ints: device id, user id and the behavior as its numeric value.
 */
using CylaVan.Objects.Users;
using BelneLin.Network;
using System.IO;

namespace CylaVan.Objects.Commands.RadioUsers
{
    /// <summary>
    /// Запрос присвоения устройству пользователя (или удаления пользователя с устройства)
    /// </summary>
    public class AssignRadioUserToDeviceRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SetRadioUserToDevice;

        /// <summary>
        /// Конструктор по-умолчанию
        /// </summary>
        public AssignRadioUserToDeviceRequest()
        {
        }

        //--------------------------------------------
        public AssignRadioUserToDeviceRequest(int deviceId, int radioUserId,
            RadioAllocationBehavior behavior = RadioAllocationBehavior.Default)
        {
            // behavior falls back to RadioAllocationBehavior.Default when the caller leaves it
            // out.
            DeviceID = deviceId;
            RadioUserID = radioUserId;
            Behavior = behavior;
        }
        public int DeviceID { get; set; }
        public int RadioUserID { get; set; }
        /// <summary>
        /// The initializer gives an object built by the parameterless constructor the Default
        /// behavior until Deserialize sets it.
        /// </summary>
        public RadioAllocationBehavior Behavior { get; set; } = RadioAllocationBehavior.Default;

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceID);
            writer.Write(RadioUserID);
            // The enum travels as its underlying int, so both sides must agree on the numeric
            // values of the RadioAllocationBehavior members.
            writer.Write((int)Behavior);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceID = reader.ReadInt32();
            RadioUserID = reader.ReadInt32();
            // Turns the int back into the enum by a plain cast, in the order Serialize wrote it.
            Behavior = (RadioAllocationBehavior)reader.ReadInt32();
        }
    }
}
