/*
 * Settings holder of visibility switches, a text and a media location, with no behaviour of its
 * own; the switches default to false and the strings to null.
 */
namespace CylaVan.Objects.Policies.ScreenSaver
{
    public class ScreenSaverAppearance
    {
        public bool VisibleClock { get; set; }
        public bool VisibleLogo { get; set; }
        public bool VisibleText { get; set; }

        public string Text { get; set; }

        public bool VisibleSpinningCameras { get; set; }
        public bool VisibleImage { get; set; }
        public string MediaLocation { get; set; }
    }
}
