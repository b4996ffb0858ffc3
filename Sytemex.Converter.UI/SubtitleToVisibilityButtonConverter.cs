/*
 * Maps a FileForConvert to Visible or Hidden for a button, using a bool converter parameter to
 * choose which subtitle state shows it.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Sytemex.Converter.UI.Model;

namespace Sytemex.Converter.UI
{
    [ValueConversion(typeof(FileForConvert), typeof(Visibility))]
    internal class SubtitleToVisibilityButtonConverter : IValueConverter
    {
        public object Convert(object value, Type type, object parameter,
            System.Globalization.CultureInfo culture)
        {
            FileForConvert fileForConvert = (FileForConvert)value;
            bool parameterToBool = (bool)parameter;

            // The result is Visible when the parameter matches IsContentSubtitle. A parameter of
            // true with a file that has subtitles gives Visible, while false with the same file
            // gives Hidden.
            if (parameterToBool && fileForConvert.IsContentSubtitle ||
                !parameterToBool && !fileForConvert.IsContentSubtitle)
                return Visibility.Visible;

            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
