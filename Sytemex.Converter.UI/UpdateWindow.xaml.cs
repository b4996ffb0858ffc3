/*
 * Yes/no dialog whose button and command handlers all close it by setting DialogResult to true or
 * false. It exposes a Version dependency property so the window markup can bind to the version
 * text. Setting DialogResult is valid only when the window was shown with ShowDialog.
 */
using System.Windows;
using Sytemex.Converter.UI.Model;
using System.Windows.Input;
using System;
using System.Windows.Controls;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI
{
    public partial class UpdateWindow : Window
    {
        /// <summary>
        /// Registered in the static constructor with an empty-string default.
        /// </summary>
        public static readonly DependencyProperty VersionProperty;

        public string Version
        {
            get
            {
                return (string)GetValue(VersionProperty);
            }
            set
            {
                SetValue(VersionProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false and has no CLR wrapper, so it is read and set only through
        /// GetValue/SetValue or bindings.
        /// </summary>
        public static readonly DependencyProperty IsEnableToolTipProperty = DependencyProperty.
            Register("IsEnableToolTip", typeof(bool), typeof(UpdateWindow),
            new PropertyMetadata(false));

        static UpdateWindow()
        {
            VersionProperty = DependencyProperty.Register("Version", typeof(string),
                typeof(UpdateWindow), new PropertyMetadata(string.Empty));
        }

        public UpdateWindow()
        {
            InitializeComponent();
            // WPF accepts this only with WindowStyle None; otherwise showing the window throws.
            AllowsTransparency = true;
        }

        private void Yes_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it, and ShowDialog returns this value.
            DialogResult = true;
        }

        private void No_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ActiveButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void ActiveButton_ClickNo(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
