/*
 * Draws a rectangle 500 wide, with a height the caller gives, a 1-pixel grey outline and a light
 * outer glow over the adorned element. It is positioned by the inherited offsets, which stay at
 * zero until a caller sets them.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
namespace Sytemex.Converter.UI.Controls
{
    public class GlowAdorner : SimpleMovingAdorner
    {
        #region Constructor
        public GlowAdorner(UIElement adornedElement,double height)
            : base(adornedElement)
        {
            this._child= new Rectangle();
            this._child.Width = _listBoxWidth;
            this._child.Height = height;
            // The fill is transparent, so only the stroke and the glow are visible.
            this._child.Fill = new SolidColorBrush(Brushes.Transparent.Color);

            this._child.Stroke = new SolidColorBrush(Color.FromRgb(100, 100, 100));
            this._child.StrokeThickness = 1;

            OuterGlowBitmapEffect effect = new OuterGlowBitmapEffect();
            effect.GlowSize = 10;
            effect.GlowColor = Color.FromRgb(230, 230, 230);
            this._child.BitmapEffect = effect;
        }
        #endregion
        /// <summary>
        /// Because this field is static, it is initialized before any constructor reads it, even
        /// though it is declared below the constructor.
        /// </summary>
        private static readonly double _listBoxWidth = 500.0;
    }
}
