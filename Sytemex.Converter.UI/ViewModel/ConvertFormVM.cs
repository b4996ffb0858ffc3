/*
 * Drives the convert screen. It switches between the stop and return-to-list buttons, pauses
 * conversion behind a stop prompt, shows a success prompt when the files controller reports the
 * end, and sends the user back to the file list. A window close during conversion arrives through
 * AppVM.OnClosing. That pauses just like a stop, but it also marks the application to exit once
 * the user confirms the stop; choosing to continue clears that mark.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Sytemex.Converter.UI.Model;

namespace Sytemex.Converter.UI.ViewModel
{
    public class ConvertFormVM : ViewModelBase
    {
        /// <summary>
        /// Set when the stop prompt was opened by a window close, so that ExitFromConvert also
        /// exits the application.
        /// </summary>
        private bool _shouldCloseOnConvertStop = false;
        private ConvertForm _convertForm;


        public ConvertFormVM(ConvertForm convertForm)
        {
            ShowStopConvertButton();

            _convertForm = convertForm;
            FilesController.Instance.EndConverted += Instance_EndConverted;
            AppVM.Instance.OnClosing += new EventHandler(Instance_OnClosing);
        }

        void Instance_OnClosing(object sender, EventArgs e)
        {
            // CanClose is cleared so that no Exit runs until the user answers the prompt.
            _shouldCloseOnConvertStop = true;
            AppVM.Instance.CanClose = false;
            StopConvert();
        }

        #region Buttons IF
        private Visibility _buttonStopConvertVisibility = Visibility.Visible;
        private Visibility _buttonReturnToFileListVisibility = Visibility.Hidden;

        private void ShowStopConvertButton()
        {
            ButtonStopConvertVisibility = Visibility.Visible;
            ButtonReturnToFileListVisibility = Visibility.Hidden;
        }

        private void ShowReturnToFileListForConvertButton()
        {
            ButtonStopConvertVisibility = Visibility.Hidden;
            ButtonReturnToFileListVisibility = Visibility.Visible;
        }
        #endregion Buttons IF

        public Visibility ButtonStopConvertVisibility
        {
            get
            {
                return _buttonStopConvertVisibility;
            }
            set
            {
                if (_buttonStopConvertVisibility == value)
                    return;
                _buttonStopConvertVisibility = value;
                OnPropertyChanged("ButtonStopConvertVisibility");
            }
        }

        public Visibility ButtonReturnToFileListVisibility
        {
            get
            {
                return _buttonReturnToFileListVisibility;
            }
            set
            {
                if (_buttonReturnToFileListVisibility == value)
                    return;
                _buttonReturnToFileListVisibility = value;
                OnPropertyChanged("ButtonReturnToFileListVisibility");
            }
        }

        #region Buttons
        public ICommand StopConvertCommand
        {
            get
            {
                return Commands.GetOrCreateCommand(() => StopConvertCommand, () => StopConvert());
            }
        }

        /// <summary>
        /// Conversion is paused before the prompt appears, so nothing advances while the user
        /// decides. The prompt receives this view model so it can report the choice.
        /// </summary>
        private void StopConvert()
        {
            FilesController.Instance.ConvertPause();
            StopConvertMessageForm frmStopConvertMessage = new StopConvertMessageForm(this);
            if (_convertForm == null)
                return;
            _convertForm.ShowStopConvertMessage(frmStopConvertMessage);
        }

        public ICommand ReturnToFileListCommand
        {
            get
            {
                return Commands.GetOrCreateCommand(() => ReturnToFileListCommand, () => ReturnToFileList());
            }
        }

        private void ReturnToFileList()
        {
            FilesController.Instance.ResetConvert();
            AppVM.Instance.ShowFileListToConvert();
        }

        #endregion Buttons

        #region IF CL

        internal void StartConvert()
        {
            ShowStopConvertButton();
            FilesController.Instance.StartConvert();
        }

        /// <summary>
        /// Undoes a pause: it shows the file list again, resumes conversion, and cancels any
        /// pending close by clearing the flag and allowing closing.
        /// </summary>
        internal void ContinueConvert()
        {
            ShowStopConvertButton();

            _convertForm.ShowFileListForm();
            FilesController.Instance.ConvertContinue();
            _shouldCloseOnConvertStop = false;
            AppVM.Instance.CanClose = true;
        }
        #endregion IF CL

        #region BL CL

        /// <summary>
        /// CanClose is set before Exit is called, because Exit does nothing while it is false.
        /// </summary>
        internal void ExitFromConvert()
        {
            AppVM.Instance.CanClose = true;

            ShowReturnToFileListForConvertButton();

            _convertForm.ShowFileListForm();
            FilesController.Instance.ConvertStop();

            if (_shouldCloseOnConvertStop)
                AppVM.Instance.Exit();
        }

        /// <summary>
        /// Raised by the files controller when conversion ends, and leads to the success prompt.
        /// </summary>
        void Instance_EndConverted(object sender, EventArgs e)
        {
            ConvertCompleted();
        }

        private void ConvertCompleted()
        {
            ConvertSuccessfullMessageForm frmConvertSuccessfullMessage = new ConvertSuccessfullMessageForm(this);
            if (_convertForm == null)
                return;

            _convertForm.ShowConvertSuccessfullMessage(frmConvertSuccessfullMessage);
        }

        internal void SuccessfullClick()
        {
            ShowReturnToFileListForConvertButton();
            _convertForm.ShowFileListForm();
            FilesController.Instance.OpenResultFolder();
        }
        /// <summary>
        /// Unlike SuccessfullClick, this also resets the conversion and switches the application to
        /// the file list.
        /// </summary>
        internal void BackToListClick()
        {
            ShowReturnToFileListForConvertButton();
            _convertForm.ShowFileListForm();
            ReturnToFileList();
        }

        #endregion BL CL
    }
}
