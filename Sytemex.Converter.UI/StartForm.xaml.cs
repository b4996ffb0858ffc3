/*
 * Start screen that collects files from an open-file dialog or from drag-and-drop. Dropped files
 * are split into supported and unsupported ones. The unsupported files are passed to the alert
 * form, and the supported ones are added only when AppVM reports that the alert was closed. After
 * any addition, the window switches to the work form if the controller then holds files.
 */
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.Utils;
using Sytemex.Converter.UI.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Sytemex.Converter.UI
{
    public partial class StartForm : UserControl
    {
        MainWindow _window;
        /// <summary>
        /// Supported files from the last drop, held until the alert closes; it is empty at other
        /// times.
        /// </summary>
        string[] _droppedFilesList = new string[0];

        public StartForm(MainWindow window)
            : this()
        {
            _window = window;            
        }

        public StartForm()
        {
            InitializeComponent();
            AllowDrop = true;
            Drop += new System.Windows.DragEventHandler(StartForm_Drop);
            AppVM.Instance.OnAlertClosed += new EventHandler(Instance_OnAlertClosed);
            Logger.WriteInfo("StartForm.ctor()", "Инициализация стартовой формы завершена");            
        }

        private void ButtonAddFile_Click(object sender, RoutedEventArgs e)
        {
            FilesController.AddFilesByDialog(true);   
            AfterAddFiles();         
        }

        private void AfterAddFiles()
        {
            if (FilesController.Instance.GetCountFiles() != 0)
                _window.SetWorkForm();
        }

        private void StartForm_Drop(object sender, System.Windows.DragEventArgs e)
        {
            string[] filesNames = Helpers.GetMultipleFilenameByDragEvent(e);
            _droppedFilesList = Helpers.BuildFileListFromDrop(filesNames);
            string[] notSupportedFiles = filesNames.Except(_droppedFilesList).ToArray();
            AppVM.Instance.ShowFileAlertForm(notSupportedFiles);
        }
        
        /// <summary>
        /// The list is cleared after every alert close, so a later close does not add the same drop
        /// again.
        /// </summary>
        void Instance_OnAlertClosed(object sender, EventArgs e)
        {
            if (_droppedFilesList.Length > 0)
            {
                FilesController.AddFiles(true, _droppedFilesList);
                AfterAddFiles();
            }
            _droppedFilesList = new string[0];
        }
    }    
}
