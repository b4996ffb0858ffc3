/*
 * Second step of the work area. One SetConvertParametersFormVM is shared with the embedded
 * ConvertParametersWorkForm, so choices made there and the split flag edited here live in the same
 * view model. Starting the conversion writes the join flag to VideoRenderer, asks for an output
 * folder and switches to the conversion form. Shown reads the flag back and refreshes the selected
 * device each time the page appears.
 */
namespace Sytemex.Converter.UI
{
    #region

    using System.Windows;
    using System.Windows.Controls;

    using Sytemex.Converter.UI.Model;
    using Sytemex.Converter.UI.ViewModel;

    #endregion

    /// <summary>
    /// Логика взаимодействия с классом SetConvertParametersForm.xaml
    /// </summary>
    public partial class SetConvertParametersForm : UserControl
    {
        #region Fields

        private SetConvertParametersFormVM _viewModel;

        /// <summary>
        /// Страница для выбора параметров конвертации
        /// </summary>
        private ConvertParametersWorkForm _convertParametersWorkForm;

        /// <summary>
        /// Родительская форма
        /// </summary>
        private WorkForm _parent;

        #endregion

        #region Constructors and Destructors

        public SetConvertParametersForm(WorkForm parent)
        {
            this.InitializeComponent();

            this._viewModel = new SetConvertParametersFormVM();
            this.DataContext = this._viewModel;

            this._parent = parent;

            // The child page gets this form's view model, not a new one.
            this._convertParametersWorkForm = new ConvertParametersWorkForm(this._viewModel);
            this.panelWork.Children.Add(this._convertParametersWorkForm);
        }

        #endregion

        #region Methods

        private void btnStartConvert_Click(object sender, RoutedEventArgs e)
        {
            // When the YouTube device is selected, splitting is turned off before the flag is
            // copied.
            if (DeviceManager.Instance.IsSelectedDeviceYoutube && this._viewModel.ShouldSplitFiles) this._viewModel.ShouldSplitFiles = false;
            VideoRenderer.Instance.IsNeedJoinFiles = this._viewModel.ShouldSplitFiles;

            using (System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog())
            {
                // On cancel the output folder is unchanged and the conversion form is not shown,
                // but IsNeedJoinFiles has already been written.
                if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    VideoRenderer.Instance.OutputDirectory = folderBrowser.SelectedPath;
                    AppVM.Instance.SetConvertForm();
                }
            }
        }

        internal void Shown()
        {
            // Reads the renderer's flag back so the page shows the value the renderer holds.
            this._viewModel.ShouldSplitFiles = VideoRenderer.Instance.IsNeedJoinFiles;

            if (DeviceManager.Instance.SelectedDeviceItem != null)
            {
                // Re-initialises the selected item and refreshes its parent device's expander.
                // Nothing happens when no item is selected.
                DeviceManager.Instance.SelectedDeviceItem.Initialize();
                DeviceManager.Instance.SelectedDeviceItem.ParentDevice.Expander.RefreshExpanderData();
            }
        }

        #endregion
    }
}
