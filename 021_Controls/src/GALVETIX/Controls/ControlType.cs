/*
 * Identifies each control or widget by a fixed integer, and ISavedParametersContent reports one of
 * these values for its content. Every member has an explicit number, so reordering or inserting
 * names leaves existing values unchanged.
 */
namespace GALVETIX.Controls
{
    public enum ControlType
    {
        /// <summary>
        /// None is 0, so it is the value an unassigned ControlType field holds.
        /// </summary>
        None = 0,
        AddressSearchControl = 1,
        AddEditIndoorLayerContainer = 2,
        MapBookmarkControl = 3,
        MapPathsControl = 4,
        MapPathsPlaylistControl = 5,
        FindDeviceControl = 6,
        BeaconPropertiesControl = 7,
        CoordinatesControl = 8,
        CoordinatesModelControl = 9,
        MapObjectPropertiesControl = 10,
        OptionsControl = 11,
        CommandSettingsControl = 12,
        AddEditMapOptionsControl = 13,
        AddEditIpCameraControl = 14,
        DockControl = 15,
        TextMessagesWidget = 16,
        QuickCommandWidget = 17,
        AdministrationControl = 18,
        AddEditExternalPttButtonsControl = 19,
        AddEditExternalPttDevicesControl = 20,
        AddEditIndicatorControl = 21,
        AddEditCustomVoiceBoxesControl = 22,
        AddEditAudioSettingsControl = 23,
        AddEditPhoneLinesControl = 24,
        QuickCommandsControl = 25,
        AddPatchItemControl = 26,
        /// <summary>
        /// The highest value is 27, so a new member should take an unused integer such as 28 rather
        /// than reuse one.
        /// </summary>
        SetDisplayFormatsControl = 27
    }
}
