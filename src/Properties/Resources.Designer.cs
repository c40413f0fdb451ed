namespace Raltalin.UI.Properties {
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The program's images, read from Resources.resx.
    /// </summary>
    internal static class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("Raltalin.UI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap add2 {
            get { return (Bitmap)ResourceManager.GetObject("add2"); }
        }

        internal static Bitmap scroll_information24 {
            get { return (Bitmap)ResourceManager.GetObject("scroll_information24"); }
        }
    }
}
