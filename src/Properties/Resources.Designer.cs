using System.Drawing;
using System.Resources;

namespace Calranex.COBRAS.Backup.Editor.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx (blank placeholders).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Calranex.COBRAS.Backup.Editor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap left_2_arrow_24
        {
            get { return (Bitmap)ResourceManager.GetObject("left_2_arrow_24"); }
        }

        internal static Bitmap more_24
        {
            get { return (Bitmap)ResourceManager.GetObject("more_24"); }
        }

        internal static Bitmap more_241
        {
            get { return (Bitmap)ResourceManager.GetObject("more_241"); }
        }

        internal static Bitmap door_back_24
        {
            get { return (Bitmap)ResourceManager.GetObject("door_back_24"); }
        }

        internal static Bitmap door_back_241
        {
            get { return (Bitmap)ResourceManager.GetObject("door_back_241"); }
        }

        internal static Bitmap arrow_24
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_24"); }
        }

        internal static Bitmap Excel_icon3
        {
            get { return (Bitmap)ResourceManager.GetObject("Excel_icon3"); }
        }

        internal static Bitmap microphone_save_24
        {
            get { return (Bitmap)ResourceManager.GetObject("microphone_save_24"); }
        }

        internal static Bitmap CSVicon11
        {
            get { return (Bitmap)ResourceManager.GetObject("CSVicon11"); }
        }

        internal static Bitmap disk_241
        {
            get { return (Bitmap)ResourceManager.GetObject("disk_241"); }
        }
    }
}
