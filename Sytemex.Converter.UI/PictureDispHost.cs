/*
 * Exposes AxHost's protected static converters between a System.Drawing Image and a COM picture
 * object; the private constructor keeps it from being instantiated.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sytemex.Converter.UI
{
    internal class PictureDispHost : AxHost
    {
        private PictureDispHost() : base(string.Empty)
		{
		}

        public static new object GetIPictureDispFromPicture(Image image)
		{
			return AxHost.GetIPictureDispFromPicture(image);
		}

        public static new Image GetPictureFromIPicture(object picture)
		{
			return AxHost.GetPictureFromIPicture(picture);
		}
    }
}
