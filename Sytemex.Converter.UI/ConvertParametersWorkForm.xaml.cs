/*
 * Hosts the device and format lists of the conversion parameters page and binds them to a
 * ConvertParametersWorkFormVM, built with or without the parent page's view model. The code-behind
 * only passes view input to the model. Hovering a device button sets IsMouseOver on its Device,
 * and the mouse wheel anywhere over the grid moves the side scroll bar.
 */
namespace Sytemex.Converter.UI
{
    #region

    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    using Sytemex.Converter.UI.Model;
    using Sytemex.Converter.UI.ViewModel;

    #endregion

    /// <summary>
    /// Логика взаимодействия с классом ConvertParametersWorkForm.xaml
    /// </summary>
    public partial class ConvertParametersWorkForm : UserControl
    {
        #region Fields

        /// <summary>
        /// ViewModel страницы параметров конвертации
        /// </summary>
        private ConvertParametersWorkFormVM _convertParametersVM;

        #endregion

        #region Constructors and Destructors

        public ConvertParametersWorkForm(SetConvertParametersFormVM parentFormViewModel)
        {
            this.InitializeComponent();

            this._convertParametersVM = new ConvertParametersWorkFormVM(parentFormViewModel);
            this.DataContext = this._convertParametersVM;
        }

        public ConvertParametersWorkForm()
        {
            this.InitializeComponent();

            this._convertParametersVM = new ConvertParametersWorkFormVM();
            this.DataContext = this._convertParametersVM;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only buttons whose DataContext is a Device are handled. The "is" test also rejects null,
        /// so any other template content is ignored.
        /// </summary>
        private void btnDevice_MouseEnter(object sender, MouseEventArgs e)
        {
            ToggleButton btn = sender as ToggleButton;
            if (btn == null)
            {
                return;
            }

            object selectedItem = btn.DataContext;

            if (selectedItem == null || !(selectedItem is Device))
            {
                return;
            }

            Device device = selectedItem as Device;
            device.IsMouseOver = true;
        }

        /// <summary>
        /// Clears the flag that btnDevice_MouseEnter set, so a Device reports hover only while the
        /// pointer is over its button.
        /// </summary>
        private void btnDevice_MouseLeave(object sender, MouseEventArgs e)
        {
            ToggleButton btn = sender as ToggleButton;
            if (btn == null)
            {
                return;
            }

            object selectedItem = btn.DataContext;

            if (selectedItem == null || !(selectedItem is Device))
            {
                return;
            }

            Device device = selectedItem as Device;
            device.IsMouseOver = false;
        }

        /// <summary>
        /// While a combo box holds mouse capture, for example with its drop-down open, the wheel is
        /// left to it. Otherwise a standard notch up (Delta 120) lowers the scroll bar value by
        /// 120, and a notch down (Delta -120) raises it by 120. The event is not marked handled.
        /// </summary>
        private void Grid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.MouseDevice.Captured is ComboBox)
            {
                return;
            }

            scrollBarDevices.Value -= e.Delta;
        }

        #endregion
    }
}
