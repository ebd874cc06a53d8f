namespace QUALERIO.Function
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// Looks up pictures by the manifest names that ImageResourceNames holds, and strings by key in
    /// the resources of the designer half of this class.
    /// </summary>
    internal partial class AdditionalResources
    {
        private static readonly Dictionary<string, Icon> Icons = new Dictionary<string, Icon>();

        /// <summary>
        /// A 32-bit copy of the embedded picture: GIFs load as indexed images, on which nothing can
        /// be drawn, and the layered splash window needs an alpha channel.
        /// </summary>
        internal static Bitmap GetBitmap(string resourceName)
        {
            using (Stream stream = typeof(AdditionalResources).Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null) throw new FileNotFoundException(resourceName);
                using (Image image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
        }

        /// <summary>Icons are made once per name: the tray animation asks for them every 500 ms.</summary>
        internal static Icon GetIcon(string resourceName)
        {
            lock (Icons)
            {
                Icon icon;
                if (!Icons.TryGetValue(resourceName, out icon))
                {
                    using (Bitmap bitmap = GetBitmap(resourceName))
                        icon = Icon.FromHandle(bitmap.GetHicon());
                    Icons.Add(resourceName, icon);
                }
                return icon;
            }
        }

        internal static string GetString(string key)
        {
            return ResourceManager.GetString(key, resourceCulture);
        }
    }
}
