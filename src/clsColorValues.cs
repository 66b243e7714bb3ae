using System.Drawing;

namespace VMSWizz
{
    /// <summary>
    /// A palette entry: colorNumber is its index in clsPixel.colors, color the colour itself.
    /// </summary>
    public class clsColorValues
    {
        public int colorNumber { get; set; }
        public Color color { get; set; }
    }
}
