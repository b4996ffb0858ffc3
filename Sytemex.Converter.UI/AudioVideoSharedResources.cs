/*
 * Supplies the window icon, logo, start-screen image, product name, version and two labels,
 * picking the audio or video variant from Config.IsAudio. The images, name and version are built
 * on first read and cached in static fields, so Config.IsAudio must be settled before the first
 * access; a later change does not affect values already cached. OptionsProductName and
 * VideoQualityText are not cached and read the flag on every call. The images load from absolute
 * pack URIs, which resolve to resources embedded in the running WPF application.
 */
using System;
using System.Windows.Media.Imaging;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.Properties;

namespace Sytemex.Converter.UI
{
    public static class AudioVideoSharedResources
    {
        private static BitmapFrame _mainWindowIcon;
        private static BitmapImage _mainWindowLogo;
        /// <summary>
        /// An empty string means the value is not yet computed. The getter tests IsNullOrEmpty, so
        /// if the resource string itself is empty, the lookup runs again on every read.
        /// </summary>
        private static string _mainWindowProductName = string.Empty;
        private static string _mainWindowProductVersion = string.Empty;
        private static BitmapImage _startScreenImage;

        public static string OptionsProductName
        {
            get
            {
                return Config.IsAudio ? "Free Audio Converter" : Resources.FreeVideoConvertor;
            }
        }

        public static string VideoQualityText
        {
            get
            {
                return Config.IsAudio ? "Audio quality" : Resources.FormDeviceSettingsVideoQuality;
            }
        }

        public static BitmapFrame MainWindowIcon
        {
            get
            {
                // Lazy load: null means the icon has not been created yet, and after the first
                // read every later read returns the same instance.
                if (_mainWindowIcon == null)
                    _mainWindowIcon = GetMainWindowIcon();
                return _mainWindowIcon;
            }
        }

        public static BitmapImage MainWindowLogo
        {
            get
            {
                if (_mainWindowLogo == null)
                    _mainWindowLogo = GetMainWindowLogo();
                return _mainWindowLogo;
            }
        }

        private static BitmapFrame GetMainWindowIcon()
        {
            string uriString;
            if (Config.IsAudio)
                uriString = "pack://application:,,,/Resources/Images/icon_win_audio_2.ico";
            else
                uriString = "pack://application:,,,/Resources/Images/icon_win_videoconverter2_2.ico";
            // The absolute pack URI resolves to an .ico embedded in the application assembly; the
            // result is cached by MainWindowIcon.
            return BitmapFrame.Create(new Uri(uriString, UriKind.Absolute));
        }
        private static BitmapImage GetMainWindowLogo()
        {
            string uriLogo;
            if (Config.IsAudio)
                uriLogo = "pack://application:,,,/Resources/Images/main_logo_audio.png";
            else
                uriLogo = "pack://application:,,,/Resources/Images/main_logo.png";

            BitmapImage logo = new BitmapImage();
            // BitmapImage applies the properties set between BeginInit and EndInit together, so
            // SourceRect and UriSource must both be set inside this pair.
            logo.BeginInit();
            // Crops to the 28×28 pixel area at the image's top-left corner, so only that part of
            // the PNG is shown, whatever its full size.
            logo.SourceRect = new System.Windows.Int32Rect(0, 0, 28, 28);
            logo.UriSource = new Uri(uriLogo, UriKind.Absolute);
            logo.EndInit();
            return logo;
        }

        public static string MainWindowProductName
        {
            get
            {
                // Same lazy scheme as the images, but with an empty string instead of null as the
                // unset marker.
                if (string.IsNullOrEmpty(_mainWindowProductName))
                {
                    if(Config.IsAudio)
                        _mainWindowProductName = "Free Audio Converter";
                    else
                        _mainWindowProductName = Resources.FreeVideoConvertor;
                }
                return _mainWindowProductName;
            }
        }

        public static string MainWindowProductVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_mainWindowProductVersion))
                {
                    if(Config.IsAudio)
                        _mainWindowProductVersion = "1.0";
                    else
                        _mainWindowProductVersion = Resources.ProductVersion;
                }
                return _mainWindowProductVersion;
            }
        }

        public static BitmapImage StartScreenImage
        {
            get
            {
                // Lazily created on first read and reused after that, like the icon and logo.
                if (_startScreenImage == null)
                    _startScreenImage = GetStartScreenImage();
                return _startScreenImage;
            }
        }
        private static BitmapImage GetStartScreenImage()
        {
            string uriScreen;
            if (Config.IsAudio)
                uriScreen = "pack://application:,,,/Resources/Images/screen_audio.png";
            else
                uriScreen = "pack://application:,,,/Resources/Images/screen.png";

            // Unlike the logo, no SourceRect is set, so the whole image is used.
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(uriScreen, UriKind.Absolute);
            image.EndInit();
            return image;
        }
    }
}
