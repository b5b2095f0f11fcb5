using System.Drawing;

namespace Welroren.MDA.Forms.Properties
{
    /// <summary>
    /// The images that the forms take from their resources. The original images are missing, so
    /// each is a blank 16x16 placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap information { get { return Blank(); } }

        internal static Bitmap warning { get { return Blank(); } }

        internal static Bitmap Fatal { get { return Blank(); } }

        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }
    }
}
