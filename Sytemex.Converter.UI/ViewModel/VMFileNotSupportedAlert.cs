/*
 * Steps through a list of unsupported files one name at a time. SetFiles loads the list and
 * refreshes the bindings, OK moves to the next name, and OK all or going past the last file closes
 * the alert through AppVM. Shown closes the alert at once when there is nothing to report.
 */
using System.Windows;
using System.Windows.Input;
using Sytemex.Converter.UI.Model;

namespace Sytemex.Converter.UI.ViewModel
{
    public class VMFileNotSupportedAlert : ViewModelBase
    {
        private string[] _files;
        private int _currentIndex = 0;

        public VMFileNotSupportedAlert()
        {
   
        }
        public string TextFileNotSupported
        {
            get { return Properties.Resources.FileNotSupportedAlertFormFileNotSupportedText; }
        }

        public string ProcessingFileName
        {
            get
            {
                // Shows the file name after the last backslash, so C:\clips\a.xyz shows a.xyz, and
                // a name with no backslash is shown whole. It needs SetFiles to have run with the
                // current index in range.
                return this._files[this._currentIndex].Substring(this._files[this._currentIndex].LastIndexOf('\\') + 1);
            }
        }

        public Visibility OkAllVisibility
        {
            get
            {
                if (_files == null || _files.Length <= 1)
                    return Visibility.Collapsed;
                else return Visibility.Visible;
            }
        }
        public double SecondColumnWidth
        {
            get { 
                // The second column gets a width of 200 only when the OK all button shows, that
                // is, for two or more files.
                if (OkAllVisibility == Visibility.Visible)
                    return 200;
                return 0;
            }
        }

        public ICommand OKCommand
        {
            get
            {
                return Commands.GetOrCreateCommand(() => OKCommand, () => Close());
            }
        }

        public ICommand OKAllCommand
        {
            get
            {
                return Commands.GetOrCreateCommand(() => OKAllCommand, () => CloseAll());
            }
        }

        private void Close()
        {
            // With three files, the index moves from 0 to 1 and then to 2 with a refresh each
            // time, and the third OK reaches 3 and closes the alert.
            _currentIndex++;
            if (this._files != null && this._files.Length>this._currentIndex)
                OnPropertyChanged("ProcessingFileName");
            else
                CloseAll();
        }

        private void CloseAll()
        {
            AppVM.Instance.CloseFileAlertForm();
        }

        internal void SetFiles(string[] files)
        {
            this._files = files;
            this._currentIndex = 0;
            OnPropertyChanged("ProcessingFileName");
            OnPropertyChanged("OkAllVisibility");
            OnPropertyChanged("SecondColumnWidth");
        }

        internal void Shown()
        {
            if (_files == null || _files.Length == 0)
                CloseAll();
        }
    }
}
