/*
 * Provides a five-frame preview strip for one file and a command that plays it. Slots are filled
 * from the file's TapeImages in order. Any slot without a frame gets a shared default picture,
 * which is built once and kept in a static field.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.Utils;
using Microsoft.Win32;
using Sytemex.Converter.UI.Properties;

namespace Sytemex.Converter.UI.ViewModel
{
    public class ImageTypeVideoFormVM : ViewModelBase
    {
        private FileForConvert _file;
        private static BitmapImage _defaultImage = null;

        /// <summary>
        /// Loads a 59 by 55 pixel region of the packaged image on first use and returns the cached
        /// object after that. On failure it logs the error and returns null, which leaves that slot
        /// empty.
        /// </summary>
        private static BitmapImage GetDefaultImage()
        {
            try
            {
                if (_defaultImage == null)
                {
                    _defaultImage = new BitmapImage();
                    _defaultImage.BeginInit();
                    _defaultImage.SourceRect = new Int32Rect(0, 0, 59, 55);
                    _defaultImage.UriSource = new Uri(@"../Resources/Images/fileImage4.png", UriKind.Relative);
                    _defaultImage.EndInit();

                    Logger.WriteError("GetDefaultImage", "Был сформирован видеокадр по умолчанию (для раскадровки)");
                }

                return _defaultImage;
            }
            catch (Exception ex)
            {
                Logger.WriteError("ImageTypeVideoFormVM.GetDefaultImage()", "Ошибка при получении кадра по умолчанию", ex);
                _defaultImage = null;
                return null;
            }
        }

        public BitmapImage[] Image
        {
            get { return _image; }
        }

        #region Buttons
        public ICommand PlayVideoCommand
        {
            get
            {
                return Commands.GetOrCreateCommand(() => PlayVideoCommand, () => PlayVideo());
            }
        }

        #endregion Buttons

        BitmapImage[] _image = new BitmapImage[5];
        /// <summary>
        /// Errors while filling the strip are logged, not thrown, so any slots after the failing
        /// one stay null.
        /// </summary>
        public ImageTypeVideoFormVM(FileForConvert file)
        {
            try
            {
                _file = file;
                InitTapeImages(file);
            }
            catch (Exception ex)
            {
                Logger.WriteError("ImageTypeVideoFormVM.ctor", "Ошибка при загрузке видеокадров на раскадровку", ex);
            }
        }

        private void InitTapeImages(FileForConvert file)
        {
            for (int i = 0; i < 5; i++)
            {
                // With two tape images, slots 0 and 1 get them and slots 2 to 4 get the default.
                // Images beyond the fifth are ignored.
                if (file.TapeImages.Count >= i + 1)
                {
                    _image[i] = file.TapeImages[i];
                    Logger.WriteInfo("InitTapeImages: Image {0} Size: {1} x {2}", i, _image[i].Width, _image[i].Height);
                }
                else
                    _image[i] = GetDefaultImage();
            }
        }

        #region Buttons Activate
        internal void PlayVideo()
        {
            _file.PlayVideo();
        }
        #endregion Buttons Activate

        /// <summary>
        /// Returns a fixed text when no file was given; otherwise it defers to the file's own text.
        /// </summary>
        public override string ToString()
        {
            if (_file == null)
                return "No file.";
            return _file.ToString();
        }
    }
}
