/*
 * Builds a floating file preview: the file's icon above its name, painted through a VisualBrush
 * onto a rectangle that the SimpleMovingAdorner base measures, arranges and shifts over the
 * adorned element. The constructor sizes the rectangle to the name's measured text width and a
 * fixed height of 52, then centres it on the current mouse position relative to the adorned
 * element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Sytemex.Converter.UI.Utils;
namespace Sytemex.Converter.UI.Controls
{
    public class FilePreviewAdorner : SimpleMovingAdorner
    {
        public FilePreviewAdorner(UIElement adornedElement, string file)
            : base(adornedElement)
        {
            this._child = new Rectangle();
            Image image = CreateImageByBitmap(Helpers.CreateFileImage(file));
            TextBlock textBlock = CreateTextBlock(file);
            // Measures the name at size 14, the TextBlock's font size, so the panel and rectangle
            // are exactly as wide as the text. For example, a name measuring 120 units gives a
            // rectangle 120 wide.
            FormattedText ft = new FormattedText(textBlock.Text, System.Globalization.CultureInfo.CurrentUICulture,
                                                 FlowDirection.LeftToRight, new Typeface("Segoe UI"), 14, Brushes.Black);
            StackPanel stackpanel = new StackPanel();
            stackpanel.BeginInit();
            stackpanel.Width = ft.Width;
            // 52 matches the image's 32 minimum height plus the label's 20 maximum height.
            stackpanel.Height = 52;
            stackpanel.Children.Add(image);
            stackpanel.Children.Add(textBlock);
            stackpanel.EndInit();
            this._child.Width = ft.Width;
            this._child.Height = 52;
            // Not hit-testable, so mouse input passes through the preview to the elements beneath
            // it.
            this._child.IsHitTestVisible = false;
            // The panel is not a child of the adorner; it appears only through this brush as the
            // rectangle's fill.
            this._child.Fill = new VisualBrush(stackpanel);
            // Centres the rectangle on the mouse. With the mouse at (300, 100) and a 120×52
            // rectangle, the offsets are (240, 74). The fields are written directly, so
            // UpdatePosition is not called here.
            this._leftOffset = Mouse.GetPosition(adornedElement).X - _child.Width / 2;
            this._topOffset = Mouse.GetPosition(adornedElement).Y - _child.Height / 2;
        }

        #region Methods
        private static Image CreateImageByBitmap(BitmapImage bitmap)
        {
            Image image = new Image();
            image.BeginInit();
            image.MinHeight = 32;
            image.MinWidth = 32;
            image.Source = bitmap;

            // Stretch.None draws the bitmap at its own size; MinWidth and MinHeight still reserve
            // at least 32×32.
            image.Stretch = Stretch.None;
            image.EndInit();
            return image;
        }

        private static TextBlock CreateTextBlock(string file)
        {
            TextBlock label = new TextBlock();
            label.BeginInit();
            label.MaxHeight = 20;
            label.FontSize = 14;
            label.TextAlignment = TextAlignment.Center;
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Center;
            // Keeps only the text after the last backslash, so "C:\clips\a.avi" gives "a.avi".
            // With no backslash, LastIndexOf returns -1 and the whole string is kept.
            label.Text = file.Substring(file.LastIndexOf('\\') + 1);
            label.EndInit();
            return label;
        }

        private Border CreateShadowBorder()
        {
            DropShadowEffect shadow = new DropShadowEffect();
            shadow.Color = Brushes.Red.Color;
            Border shadowBorder = new Border();
            shadowBorder.BeginInit();
            shadowBorder.Width = 200;
            shadowBorder.Height = 200;
            shadowBorder.Background = Brushes.Red;
            shadowBorder.BorderBrush = Brushes.Transparent;
            shadowBorder.Effect = shadow;
            shadowBorder.EndInit();
            return shadowBorder;
        }
        #endregion
    }
}
