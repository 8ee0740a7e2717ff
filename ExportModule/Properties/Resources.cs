using System.Drawing;

namespace ExportModule.Properties
{
    /// <summary>
    /// The pictures embedded in this assembly.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Marks a valid entry (a green square).
        /// </summary>
        internal static Bitmap valid
        {
            get { return Load("valid.png"); }
        }

        /// <summary>
        /// Marks an invalid entry (a red square).
        /// </summary>
        internal static Bitmap Invalid
        {
            get { return Load("Invalid.png"); }
        }

        private static Bitmap Load(string p_strName)
        {
            using (var objStream = typeof(Resources).Assembly.GetManifestResourceStream(p_strName))
            {
                return new Bitmap(objStream);
            }
        }
    }
}
