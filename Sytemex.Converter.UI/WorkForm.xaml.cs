/*
 * Two-page host for the work area. FilePanel shows either the file list or the conversion
 * parameters page, and each page is built on first use and kept, so going back to a page keeps its
 * state. The left button's label and action follow the page: it adds more files on the list page
 * and goes back on the parameters page. The next button is enabled on the list page and disabled
 * on the parameters page.
 */
namespace Sytemex.Converter.UI
{
    #region

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Effects;

    using Sytemex.Converter.UI.Model;
    using Sytemex.Converter.UI.Utils;

    #endregion


    /// <summary>
    /// Логика взаимодействия с классом WorkForm.xaml
    /// </summary>
    public partial class WorkForm : UserControl
    {
        #region Fields

        /// <summary>
        /// Главное окно.
        /// </summary>
        private MainWindow _mainWindow;

        /// <summary>
        /// Страница для добавления файлов.
        /// </summary>
        private FileListForm _fileListForm;

        /// <summary>
        /// Страница для выбора конвертера.
        /// </summary>
        private SetConvertParametersForm _setConverterParametersForm;

        /// <summary>
        /// показывает отображается ли в данный момент страница для добавления файлов
        /// </summary>
        private bool _isShowFileListForm;
        #endregion

        #region Constructors and Destructors

        public WorkForm(MainWindow mainWindow)
        {
            this.InitializeComponent();

            this._mainWindow = mainWindow;

            // The file list is the first page shown.
            this.ShowFileListForm();
        }

        #endregion

        #region Methods

        internal void ShowStartForm()
        {
            this._mainWindow.SetStartForm();
        }

        /// <summary>
        /// Returns to the list page and restores the add-more label, the same state
        /// ButtonAddFile_Click sets when going back.
        /// </summary>
        internal void Reset()
        {
            this.ShowFileListForm();
            this.BackAddMoreText.Text = Properties.Resources.ButtonAddFilesMore;
        }
        private void ShowConverterParametersForm()
        {
            // Clearing the panel only detaches the file list; the field keeps it for the way back.
            this.FilePanel.Children.Clear();

            if (this._setConverterParametersForm == null)
                this._setConverterParametersForm = new SetConvertParametersForm(this);
            this.FilePanel.Children.Add(this._setConverterParametersForm);
            this._isShowFileListForm = false;
            this.btnNextStep.IsEnabled = false;
            // Called after the page is added, so the join flag and selected device are refreshed
            // on every visit, not only the first.
            this._setConverterParametersForm.Shown();
        }

        private void ShowFileListForm()
        {
            this.FilePanel.Children.Clear();

            if (this._fileListForm == null)
                this._fileListForm = new FileListForm();

            this._fileListForm.Margin = new Thickness(0, 0, 0, 0);
            this.FilePanel.Children.Add(this._fileListForm);
            this._isShowFileListForm = true;
            // Next is enabled whenever the list page is shown, whatever the file count.
            this.btnNextStep.IsEnabled = true;

            _fileListForm.Focus();
        }

        private void ButtonAddFile_Click(object sender, RoutedEventArgs e)
        {
            // On the parameters page this button acts as Back; on the list page it opens the file
            // dialog.
            if (!this._isShowFileListForm)
            {
                this.ShowFileListForm();
                this.BackAddMoreText.Text = Properties.Resources.ButtonAddFilesMore;
            }
            else
            {
                FilesController.AddFilesByDialog(false);
                // Next is enabled only once the collection holds at least one file.
                if (FilesController.Instance.FileForConvertCollection.Count > 0) this.btnNextStep.IsEnabled = true;

            }
        }

        private void ButtonNextStep_Click(object sender, RoutedEventArgs e)
        {
            this.BackAddMoreText.Text = Properties.Resources.Back;
            this.ShowConverterParametersForm();
        }

        internal void RefreshFocus()
        {
            if(this.FilePanel.Children.Count == 0) return;

            // The last child is the page on display, and focus is set only if it is the file list.
            // For example, with the parameters page shown the cast gives null and nothing happens.
            int count = this.FilePanel.Children.Count;
            FileListForm fileListForm = this.FilePanel.Children[count - 1] as FileListForm;
            if (fileListForm != null)
               fileListForm.Focus();
        }

        #endregion
    }
}
