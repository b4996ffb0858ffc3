/*
 * Builds a drag preview: a semi-transparent rectangle the size of one element, filled with a
 * bitmap snapshot of that element, shown by a moving adorner over another element.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Sytemex.Converter.UI.Controls
{
    public class DropPreviewAdorner : SimpleMovingAdorner
    {
        #region Constructor
        public DropPreviewAdorner(UIElement adornedElement, UIElement adorningElement)
            : base(adornedElement)
        {
            this._child = new Rectangle();
            this._child.Width = adorningElement.RenderSize.Width;
            // With hit testing off, mouse hit tests pass through the preview to the element
            // beneath it.
            this._child.IsHitTestVisible = false;
            this._child.Height = adorningElement.RenderSize.Height;
            this._child.Fill = CreateItemCopy(adorningElement);
            this._child.Opacity = 0.8;
        }
        #endregion
        #region Methods
        private ImageBrush CreateItemCopy(UIElement item)
        {
            VisualBrush vb = new VisualBrush(item);
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawRectangle(vb, null, new Rect(new Point(), new Size(item.RenderSize.Width, item.RenderSize.Height)));
            }
            // The bitmap keeps the item's look as it was when the preview was made. Sizes are
            // rounded, so a 120.6 by 30.4 element gives a 121 by 30 pixel bitmap at 96 DPI.
            RenderTargetBitmap rtb = new RenderTargetBitmap((int)Math.Round(item.RenderSize.Width), (int)Math.Round(item.RenderSize.Height), 96, 96, PixelFormats.Default);
            rtb.Render(drawingVisual);
            return new ImageBrush(rtb);
        } 
        #endregion
    }
}
