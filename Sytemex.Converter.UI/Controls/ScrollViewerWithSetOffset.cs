/*
 * ScrollViewer whose vertical bar is a ScrollBar placed beside it (the ScrollBar property). Its own
 * vertical bar is hidden. The outside bar's range, viewport and steps follow the viewer's scrollable
 * height, and its Value is the vertical offset in pixels: moving the bar scrolls the viewer, and
 * scrolling the viewer moves the bar.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Sytemex.Converter.UI.Controls
{
    public class ScrollViewerWithSetOffset : ScrollViewer
    {
        public static readonly DependencyProperty ScrollBarProperty = DependencyProperty.Register("ScrollBar",
            typeof(ScrollBar), typeof(ScrollViewerWithSetOffset), new PropertyMetadata(null, OnScrollBarChanged));

        public ScrollViewerWithSetOffset()
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        public ScrollBar ScrollBar
        {
            get { return (ScrollBar)GetValue(ScrollBarProperty); }
            set { SetValue(ScrollBarProperty, value); }
        }

        /// <summary>
        /// Scrolls by one wheel step: up for a positive delta, down for a negative one, by the
        /// delta in pixels (120 per notch), as the bar's Value moves on ConvertParametersWorkForm.
        /// </summary>
        public new void MouseWheel(int delta)
        {
            ScrollToVerticalOffset(VerticalOffset - delta);
        }

        private static void OnScrollBarChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollViewerWithSetOffset viewer = (ScrollViewerWithSetOffset)d;
            ScrollBar oldBar = e.OldValue as ScrollBar;
            if (oldBar != null)
                oldBar.ValueChanged -= viewer.ScrollBar_ValueChanged;

            ScrollBar newBar = e.NewValue as ScrollBar;
            if (newBar != null)
            {
                newBar.ValueChanged += viewer.ScrollBar_ValueChanged;
                viewer.UpdateScrollBar();
            }
        }

        private void ScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ScrollToVerticalOffset(e.NewValue);
        }

        protected override void OnScrollChanged(ScrollChangedEventArgs e)
        {
            base.OnScrollChanged(e);
            UpdateScrollBar();
        }

        private void UpdateScrollBar()
        {
            ScrollBar bar = ScrollBar;
            if (bar == null)
                return;

            bar.Minimum = 0;
            bar.Maximum = ScrollableHeight;
            bar.ViewportSize = ViewportHeight;
            bar.LargeChange = ViewportHeight;
            bar.SmallChange = Mouse.MouseWheelDeltaForOneLine;
            bar.Value = VerticalOffset;
        }
    }
}
