// Strongly typed access to the WinForms controls' images (WinFormsResources.resx, embedded as
// Galvetix.Controls.Properties.Resources): the message box icons and the Icon_* images that
// IconManager reads by name.
namespace Galvetix.Controls.Properties
{
    using System.Drawing;
    using System.Globalization;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Galvetix.Controls.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap information => (Bitmap)ResourceManager.GetObject("information", Culture);
        internal static Bitmap warning => (Bitmap)ResourceManager.GetObject("warning", Culture);
        internal static Bitmap Error => (Bitmap)ResourceManager.GetObject("Error", Culture);
        internal static Bitmap Question => (Bitmap)ResourceManager.GetObject("Question", Culture);
    }
}
