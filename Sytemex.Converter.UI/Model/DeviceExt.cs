/*
 * Builds a device's button image on first use. The first read of ButtonImage creates a BitmapImage
 * from the device info's absolute image path, or from a bundled relative image when that path is
 * empty; later reads reuse the same object.
 */
using System;
using System.Windows.Media.Imaging;

namespace Sytemex.Converter.UI.Model
{
	public class DeviceExt : Device
	{
		private BitmapImage _buttonImage;

		public DeviceExt()
			: base()
		{
		}

		public DeviceExt(DeviceInfo deviceInfo)
			: base(deviceInfo)
		{
		}

		public DeviceExt(DeviceInfo deviceInfo, bool generateItemsByFrameSizeCollection)
			: base(deviceInfo, generateItemsByFrameSizeCollection)
		{
		}

		public override BitmapImage ButtonImage
		{
			get
			{
				// Only this class writes _buttonImage, so once it is built, later reads return the
				// cached image even if PathButtonImage changes.
				if (_buttonImage == null)
					SetButtonImage();
				return _buttonImage;
			}
		}

		private void SetButtonImage()
		{
			if (!String.IsNullOrEmpty(_deviceInfo.PathButtonImage))
			{
				_buttonImage = new BitmapImage();
				_buttonImage.BeginInit();
				// SourceRect crops the decoded image to the 66 by 65 pixel area at its top-left
				// corner, and it takes effect only because it is set between BeginInit and
				// EndInit.
				_buttonImage.SourceRect = new System.Windows.Int32Rect(0, 0, 66, 65);
				_buttonImage.UriSource = new Uri(_deviceInfo.PathButtonImage, UriKind.Absolute);
				_buttonImage.EndInit();
			}
			else
			{
				_buttonImage = new BitmapImage();
				_buttonImage.BeginInit();
				_buttonImage.SourceRect = new System.Windows.Int32Rect(0, 0, 66, 65);
				_buttonImage.UriSource = new Uri(@"../Resources/Images/button_apple_n.png", UriKind.Relative);
				_buttonImage.EndInit();
			}
		}
	}
}
