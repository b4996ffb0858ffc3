/*
 * Base for adorners that show a single Rectangle, held in _child and shifted by LeftOffset and
 * TopOffset over the adorned element. Subclasses must assign _child in their constructor, because
 * measure, arrange and the visual-child members use it without a null check. Setting either offset
 * asks the parent adorner layer to update, and the layer then calls GetDesiredTransform, which
 * appends the offset translation to the layer's own transform.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Sytemex.Converter.UI.Controls
{
    public abstract class SimpleMovingAdorner : Adorner
    {
        #region Constructor
        public SimpleMovingAdorner(UIElement adornedElement)
            : base(adornedElement)
        {

        }
        #endregion

        #region Fields
        protected Rectangle _child;
        protected double _leftOffset;
        protected double _topOffset;
        #endregion

        #region Public properties
        public bool IsSet
        {
            get { return _isSet; }
            set { _isSet = value; }
        }

        public double LeftOffset
        {
            get { return _leftOffset; }
            set
            {
                _leftOffset = value;
                UpdatePosition();
            }
        }

        public double TopOffset
        {
            get { return _topOffset; }
            set
            {
                _topOffset = value;
                UpdatePosition();
            }
        } 
        #endregion

        #region Private properties
        private bool _isSet;
        #endregion

        #region Public methods
        /// <summary>
        /// This has an effect only once the adorner sits in an AdornerLayer; before that, Parent is
        /// not a layer and the call does nothing.
        /// </summary>
        public void UpdatePosition()
        {
            AdornerLayer adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
            {
                adornerLayer.Update(this.AdornedElement);
            }
        }
        #endregion

        #region Protected properties
        /// <summary>
        /// There is exactly one visual child, the rectangle. GetVisualChild ignores the index and
        /// returns it.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return 1; }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// The layer's transform is applied first and the translation second, so the offsets count
        /// from the adorned element's top-left corner. Offsets of (240, 74) move the rectangle 240
        /// right and 74 down.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(LeftOffset, TopOffset));
            return result;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // The adorner asks for the rectangle's own desired size, which comes from the Width
            // and Height set by the subclass.
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The rectangle fills the whole final area from (0,0); its placement on screen comes
            // from the transform, not from this rectangle.
            this._child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        } 
        #endregion
    }
}
