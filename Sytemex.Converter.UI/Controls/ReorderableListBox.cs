/*
 * ListBox whose items are reordered by dragging. Pressing an item and moving the mouse past the
 * system drag distance starts a drag: a picture of the item (DropPreviewAdorner) follows the mouse,
 * a GlowAdorner marks the item under the mouse, and StartedDragging reports the item. Releasing
 * the button, or losing the mouse, ends the drag through Dropped, and FinishedDragging reports the
 * item the glow was on (null if none). A drag from outside moves ForceDrag instead while
 * ForceDragging is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Sytemex.Converter.UI.Model;

namespace Sytemex.Converter.UI.Controls
{
    public class ReorderableListBox : ListBox
    {
        #region Fields
        private ListBoxItem _pressedContainer;
        /// <summary>
        /// Mouse position inside the pressed item, kept so the picture stays under the mouse at
        /// the same place.
        /// </summary>
        private Point _pressedPoint;
        private DropPreviewAdorner _dropPreview;
        private GlowAdorner _glow;
        private object _dropTarget;
        #endregion

        #region Events
        public event EventHandler<StartedDraggingEventArgs> StartedDragging;
        public event EventHandler<FinishedDraggingEventArgs> FinishedDragging;
        #endregion

        #region Public properties
        public bool ForceDragging { get; set; }

        public SimpleMovingAdorner ForceDrag { get; set; }

        public AdornerLayer AdornerLayer
        {
            get { return AdornerLayer.GetAdornerLayer(this); }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Ends the current drag: removes its adorners, and for an item drag releases the mouse and
        /// raises FinishedDragging.
        /// </summary>
        public void Dropped()
        {
            if (ForceDrag != null)
                AdornerLayer.Remove(ForceDrag);
            ForceDragging = false;
            ForceDrag = null;

            if (_dropPreview == null)
                return;

            AdornerLayer.Remove(_dropPreview);
            AdornerLayer.Remove(_glow);
            _dropPreview = null;
            _glow = null;
            object dropTarget = _dropTarget;
            _dropTarget = null;
            ReleaseMouseCapture();

            if (FinishedDragging != null)
                FinishedDragging(this, new FinishedDraggingEventArgs(dropTarget));
        }
        #endregion

        #region Protected methods
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            _pressedContainer = ContainerFromElement(e.OriginalSource as DependencyObject) as ListBoxItem;
            if (_pressedContainer != null)
                _pressedPoint = e.GetPosition(_pressedContainer);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_dropPreview != null)
            {
                MoveAdorners(e.GetPosition(this));
                return;
            }

            base.OnMouseMove(e);
            // A press handled by a child (a button, a text box) never starts a drag, because the
            // child handles the moves as well.
            if (_pressedContainer == null || e.LeftButton != MouseButtonState.Pressed)
                return;

            Vector moved = e.GetPosition(_pressedContainer) - _pressedPoint;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            StartDrag(e.GetPosition(this));
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            _pressedContainer = null;
            if (_dropPreview != null)
                Dropped();
        }

        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);
            // Without this an item taken out at the start of a drag would be lost.
            if (_dropPreview != null)
                Dropped();
        }

        protected override void OnPreviewDragOver(DragEventArgs e)
        {
            base.OnPreviewDragOver(e);
            if (!ForceDragging || ForceDrag == null)
                return;

            Point position = e.GetPosition(this);
            ForceDrag.LeftOffset = position.X - ForceDrag.ActualWidth / 2;
            ForceDrag.TopOffset = position.Y - ForceDrag.ActualHeight / 2;
        }
        #endregion

        #region Private methods
        private void StartDrag(Point position)
        {
            ListBoxItem container = _pressedContainer;
            _pressedContainer = null;
            int index = ItemContainerGenerator.IndexFromContainer(container);
            object item = Items[index];

            // Capture first: taking the mouse from the list's own capture must not end the drag.
            CaptureMouse();
            // Until the mouse reaches another item the drop target is the next one, so a drop
            // there puts the item back in its place (null, the end, for the last item).
            _dropTarget = index + 1 < Items.Count ? Items[index + 1] : null;
            _dropPreview = new DropPreviewAdorner(this, container);
            _dropPreview.LeftOffset = position.X - _pressedPoint.X;
            _dropPreview.TopOffset = position.Y - _pressedPoint.Y;
            Point location = container.TranslatePoint(new Point(0, 0), this);
            _glow = new GlowAdorner(this, container.ActualHeight);
            _glow.LeftOffset = location.X;
            _glow.TopOffset = location.Y;
            AdornerLayer.Add(_glow);
            AdornerLayer.Add(_dropPreview);

            // The handler may take the item out of the list, which removes its container.
            if (StartedDragging != null)
                StartedDragging(this, new StartedDraggingEventArgs(item));
        }

        private void MoveAdorners(Point position)
        {
            _dropPreview.LeftOffset = position.X - _pressedPoint.X;
            _dropPreview.TopOffset = position.Y - _pressedPoint.Y;

            DependencyObject hit = InputHitTest(position) as DependencyObject;
            ListBoxItem target = hit == null ? null : ContainerFromElement(hit) as ListBoxItem;
            if (target == null)
                return;

            _dropTarget = ItemContainerGenerator.ItemFromContainer(target);
            Point targetLocation = target.TranslatePoint(new Point(0, 0), this);
            _glow.LeftOffset = targetLocation.X;
            _glow.TopOffset = targetLocation.Y;
        }
        #endregion
    }
}
