/*
 * Hosts the conversion screen. It creates a ConvertFormVM that holds a reference back to this
 * control, binds it, then places message overlays on MainGrid and the file list in panelWork.
 * ShowFileListForm removes any stop or success overlay still present and adds the single cached
 * FileListForm only once, so it can be called repeatedly. StartConvert shows the list before
 * telling the view model to start.
 */
using System.Windows;
using System.Windows.Controls;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI
{
    public partial class ConvertForm : UserControl
    {
        private ConvertFormVM _viewModel;
        private FileListForm _fileListForm;
        private StopConvertMessageForm _stopMessageForm;
        private ConvertSuccessfullMessageForm _successfullMessageForm;

        public ConvertForm()
        {
            InitializeComponent();
            _viewModel = new ConvertFormVM(this);
            DataContext = _viewModel;
        }
        public void StartConvert()
        {
            ShowFileListForm();
            _viewModel.StartConvert();
        }
        public void ShowStopConvertMessage(StopConvertMessageForm stopMessageForm)
        {
            _stopMessageForm = stopMessageForm;
            MainGrid.Children.Add(_stopMessageForm);
        }
        public void ShowConvertSuccessfullMessage(ConvertSuccessfullMessageForm form)
        {
            _successfullMessageForm = form;
            MainGrid.Children.Add(_successfullMessageForm);
        }
        public void ShowFileListForm()
        {
            if (_stopMessageForm != null && MainGrid.Children.Contains(_stopMessageForm) == true)
                MainGrid.Children.Remove(_stopMessageForm);
            if (_successfullMessageForm != null && MainGrid.Children.Contains(_successfullMessageForm) == true)
                MainGrid.Children.Remove(_successfullMessageForm);
            if (_fileListForm == null)
                _fileListForm = new FileListForm();
            if (panelWork.Children.Contains(_fileListForm) == false)
                panelWork.Children.Add(_fileListForm);
        }
    }
}
