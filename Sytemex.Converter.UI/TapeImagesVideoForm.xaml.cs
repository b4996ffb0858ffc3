/*
 * Control bound to an ImageTypeVideoFormVM, which is either passed to the constructor or built
 * from a FileForConvert by SetFileForConvert. Setup and binding are wrapped in try/catch blocks
 * that log through Logger instead of throwing. The parameterless constructor sets no view model,
 * so ToString and the play button need one of the other two paths first. PopupForm only stores a
 * Popup for other code to use.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.Utils;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI
{
    public partial class TapeImagesVideoForm : UserControl
    {
        #region Fields
        private ImageTypeVideoFormVM _viewModel;
        private Popup _popupForm;
        public readonly static int ShadowSize = 16;
        #endregion
        #region Public properties
        public System.Windows.Controls.Primitives.Popup PopupForm
        {
            get { return _popupForm; }
            set { _popupForm = value; }
        }
        #endregion
        #region Public methods
        public override string ToString()
        {

            // Delegates to the view model, so a view model must already be set.
            return _viewModel.ToString();
        }
        #endregion
        public TapeImagesVideoForm()
        {
            Logger.WriteInfo("TapeImagesVideoForm.ctor()", "Начало инициализации компонент визуальной формы раскадровки ");
            InitializeComponent();
            Logger.WriteInfo("TapeImagesVideoForm.ctor()", "Завершена инициализация визуальных компонент визуальной формы раскадровки ");
        }

        public TapeImagesVideoForm(ImageTypeVideoFormVM vm)
        {
            try
            {
                Logger.WriteInfo("TapeImagesVideoForm.ctor()", "Начало инициализации компонент визуальной формы раскадровки ");
                InitializeComponent();
                Logger.WriteInfo("TapeImagesVideoForm.ctor()", "Завершена инициализация визуальных компонент визуальной формы раскадровки ");
                _viewModel = vm;
                DataContext = _viewModel;
            }
            catch(Exception ex)
            {
                // The exception is logged and swallowed, so construction still completes; if the
                // failure happened before the assignment, _viewModel stays null and no DataContext
                // is set.
                Logger.WriteError("TapeImagesVideoForm.ctor()", "Ошибка при инициализации  формы раскадровки ", ex);
            }
        }

        private void BtnPlayVideo_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.PlayVideo();
        }

        internal void SetFileForConvert(FileForConvert fileForConvert)
        {
            try
            {
                // Each call creates a new view model and switches the DataContext, so bindings
                // move to the new file. If the ImageTypeVideoFormVM constructor throws, the
                // previous view model and DataContext are kept.
                _viewModel = new ImageTypeVideoFormVM(fileForConvert);
                Logger.WriteInfo("TapeImagesVideoForm.ctor()", "Подключение данных viewModel");
                DataContext = _viewModel;
                Logger.WriteInfo("TapeImagesVideoForm.ctor()", "Установка файла для формы раскадровки завершена успешно ");
            }
            catch (Exception ex)
            {
                Logger.WriteError("TapeImagesVideoForm.ctor()", "Ошибка при инициализации  формы раскадровки ", ex);
            }

        }
    }
}
