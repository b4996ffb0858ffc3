/*
 * Drives the wait form shown while files are added by listening to the static
 * FilesInput.OnProcessedFile event, which reports a start with a file count, each file, and a
 * finish. A start stores the count and shows the wait form, and each file advances the index and
 * the shown name. A finish clears the counters and removes the form, and every step then calls
 * AppVM.DoEvents. The stop command only sets FilesInput.Stop.
 */
using System;
using System.Windows.Input;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.Properties;

namespace Sytemex.Converter.UI.ViewModel
{
    public class VMWaitItemsAddingForm : ViewModelBase
    {
        #region CONSTRUCTOR

        public VMWaitItemsAddingForm()
        {
            FilesInput.OnProcessedFile += Instance_OnAddingFiles;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Fills the resource format with the current index as argument 0 and the file count as
        /// argument 1, for example 3 and 10 on the third of ten files.
        /// </summary>
        public string ProcessedText => string.Format(_processedText, _currentIndex, _countFiles);
        

        public string ProcessingFileName
        {
            get => _processingFileName;
            set
            {
                _processingFileName = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region COMMANDS

        public ICommand StopAddingCommand => Commands.GetOrCreateCommand(() => StopAddingCommand, StopAdding);
        
        

        private void StopAdding()
        {
            FilesInput.Stop = true;
        }

        #endregion

        #region PRIVATE MEMBERS

        private void Clear()
        {
            _countFiles = 0;
            _currentIndex = 0;
            ProcessingFileName = "";
            OnPropertyChanged("ProcessedText");
            OnPropertyChanged("ProcessingFileName");
        }

        private void Instance_OnAddingFiles(object sender, AddingFilesEventArgs e)
        {
            if (e is StartedAddingFilesEventArgs)
            {
                _countFiles = (e as StartedAddingFilesEventArgs).Count;
                AppVM.Instance.SetWaitForm();
                AppVM.DoEvents();
            }
            else if (e is FinishedAddingFilesEventArgs)
            {
                Clear();
                AppVM.Instance.RemoveWaitForm();
                AppVM.DoEvents();
            }
            else if (e is AddingCurrentFileEventArgs)
            {
                // The index starts at 0, both initially and after Clear, so the first file shows
                // as 1.
                _currentIndex++;
                ProcessingFileName = (e as AddingCurrentFileEventArgs).File.FileInfo.Name;
                OnPropertyChanged("ProcessedText");
                AppVM.DoEvents();
            }
        }

        private readonly string _processedText = Resources.WaitItemsAddingFormCurrentProcessingText;

        private string _processingFileName = null;
        private int _countFiles = 0;
        private int _currentIndex = 0;

        #endregion
    } //VMWaitItemsAddingForm
} //Sytemex.Converter.UI.ViewModel
