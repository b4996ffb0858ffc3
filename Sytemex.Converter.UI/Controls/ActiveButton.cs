/*
 * A Button with an extra IsActive boolean dependency property that defaults to false, so styles,
 * triggers and bindings can react to it like any other dependency property.
 */
using System.Windows;
using System.Windows.Controls;

namespace Sytemex.Converter.UI.Controls
{
    public class ActiveButton : Button
    {
        public static readonly DependencyProperty IsActiveProperty;

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        static ActiveButton()
        {
            IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(ActiveButton), new PropertyMetadata(false));
        }
    }
}
