namespace GALVETIX.Description.Properties {
    using System.Drawing;

    /// <summary>
    ///   A strongly-typed resource class for the product's icons and images (Properties/Resources.resx).
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GALVETIX.Description.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Icon Agent { get { return (Icon)ResourceManager.GetObject("Agent"); } }
        internal static Icon Server { get { return (Icon)ResourceManager.GetObject("Server"); } }
        internal static Icon Console { get { return (Icon)ResourceManager.GetObject("Console"); } }
        internal static Icon Config { get { return (Icon)ResourceManager.GetObject("Config"); } }
        internal static Bitmap Splash { get { return (Bitmap)ResourceManager.GetObject("Splash"); } }
        internal static Bitmap About { get { return (Bitmap)ResourceManager.GetObject("About"); } }
    }
}
