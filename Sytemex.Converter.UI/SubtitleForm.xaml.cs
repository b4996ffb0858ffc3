/*
 * Subtitle panel for one FileForConvert, bound to a SubtitleVM built from that file. The
 * parameterless constructor is private and only loads the XAML, so outside code must supply both
 * the file and the owning FileListForm. Picking a file runs the view model's dialog and then calls
 * ShowSubtitlePopup on the parent; resetting involves the view model alone.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI
{
    public partial class SubtitleForm : UserControl
    {
        private SubtitleVM _subtitleVM;
        private FileListForm _parentWindow;
        private SubtitleForm()
        {
            InitializeComponent();
        }

        public SubtitleForm(FileForConvert fileForConvert,FileListForm parentWindow)
            : this()
        {
            _parentWindow = parentWindow;
            _subtitleVM = new SubtitleVM(fileForConvert);
            DataContext = _subtitleVM;
        }

        private void btnSelectFile_Click(object sender, RoutedEventArgs e)
        {
            _subtitleVM.SetSubtitleByDialog();
            _parentWindow.ShowSubtitlePopup();
        }

        private void btnResetSubtitle_Click(object sender, RoutedEventArgs e)
        {
            _subtitleVM.ResetSubtitle();
        }


    }
}
