// Stand-in for the program's hidden image resources: each ImageResourceNN() returns a blank placeholder image.
using System.Drawing;

namespace LanvoLia.Properties
{
    internal static class Resources
    {
        public static Image ImageResource01() { return Blank(); }

        public static Image ImageResource03() { return Blank(); }

        public static Image ImageResource05() { return Blank(); }

        public static Image ImageResource06() { return Blank(); }

        private static Image Blank()
        {
            Bitmap image = new Bitmap(48, 48);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.LightGray);
            return image;
        }
    }
}
