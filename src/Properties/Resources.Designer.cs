using System.Drawing;
using System.Resources;

namespace DrariRa.Properties
{
    /// <summary>The images of Resources.resx.</summary>
    internal class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("DrariRa.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap PageLogo
        {
            get { return (Bitmap)resourceManager.GetObject("PageLogo"); }
        }

        internal static Bitmap PrinterLogo
        {
            get { return (Bitmap)resourceManager.GetObject("PrinterLogo"); }
        }
    }
}
