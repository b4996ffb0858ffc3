/*
 * Shows the subtitle file chosen for one FileForConvert: the path text with its color and font
 * style, and which of the browse and reset buttons is visible. The path is read from and written
 * to the file object's SubtitleFile rather than a copy. The FormSubtitleSelectFileText resource is
 * shown when no file is set. After a dialog pick or a reset, RefreshData copies the file's
 * IsContentSubtitle flag, which sets the two button visibilities.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using Sytemex.Converter.UI.Model;
using Sytemex.Converter.UI.Properties;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.ViewModel
{
    public class SubtitleVM : ViewModelBase
    {
        private FileForConvert _fileForConvert;


        private bool _isContentSubtitle;

        /// <summary>
        /// Shared brushes: grey 153 when no file is set and the darker grey 51 when one is.
        /// </summary>
        private static SolidColorBrush _backgroundNotSubtitle = new SolidColorBrush(Color.FromArgb(255, 153, 153, 153));
        private static SolidColorBrush _backgroundWithSubtitle = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));


        public SubtitleVM(FileForConvert fileForConvert)
        {
            _fileForConvert = fileForConvert;
            RefreshData();
        }

        private void RefreshData()
        {
            IsContentSubtitle = _fileForConvert.IsContentSubtitle;
        }


        #region PROPERTIES

        public bool IsContentSubtitle
        {
            get => _isContentSubtitle;
            set
            {
                _isContentSubtitle = value;

                // Exactly one of the two buttons is visible at a time.
                if (_isContentSubtitle)
                {
                    ResetSubtitleFileButtonVisibility = Visibility.Visible;
                    BrowseSubtitleFileButtonVisibility = Visibility.Hidden;
                }
                else
                {
                    ResetSubtitleFileButtonVisibility = Visibility.Hidden;
                    BrowseSubtitleFileButtonVisibility = Visibility.Visible;
                }

                // The two visibility setters raise nothing, so their changes are raised here.
                OnPropertyChanged("ResetSubtitleFileButtonVisibility");
                OnPropertyChanged("BrowseSubtitleFileButtonVisibility");
            }
        }



        public string PathToFileWithSubtitle
        {
            get => _fileForConvert.SubtitleFile != null
                ? _fileForConvert.SubtitleFile.FullName
                : Resources.FormSubtitleSelectFileText;
            set
            {
                // SetFileWithSubtitle already raises this property's change, so it fires twice.
                // ColorPath and FontPathStyle are derived from the path and must be raised too.
                SetFileWithSubtitle(value);
                OnPropertyChanged();
                OnPropertyChanged("ColorPath");
                OnPropertyChanged("FontPathStyle");
            }
        }


        /// <summary>
        /// Comparing the shown path with the resource text makes both styles follow SubtitleFile.
        /// </summary>
        public SolidColorBrush ColorPath => PathToFileWithSubtitle != Resources.FormSubtitleSelectFileText
            ? _backgroundWithSubtitle
            : _backgroundNotSubtitle;

        public string FontPathStyle => PathToFileWithSubtitle != Resources.FormSubtitleSelectFileText
            ? "Normal"
            : "Italic";

        private Visibility _resetSubtitleFileButtonVisibility;

        public Visibility ResetSubtitleFileButtonVisibility
        {
            get => _resetSubtitleFileButtonVisibility;
            set => _resetSubtitleFileButtonVisibility = value;
        }

        private Visibility _browseSubtitleFileButtonVisibility;

        public Visibility BrowseSubtitleFileButtonVisibility
        {
            get => _browseSubtitleFileButtonVisibility;
            set => _browseSubtitleFileButtonVisibility = value;
        }

        #endregion //PROPERTIES

        private void SetFileWithSubtitle(string value)
        {
            FileInfo newFileInfo = null;
            // A null or empty value, or a path to a file that does not exist, clears SubtitleFile;
            // ResetSubtitle relies on this by passing null.
            if (!string.IsNullOrEmpty(value))
            {
                newFileInfo = new FileInfo(value);
                if (!newFileInfo.Exists) newFileInfo = null;
            }
            _fileForConvert.SubtitleFile = newFileInfo;

            OnPropertyChanged("PathToFileWithSubtitle");
        }


        /// <summary>
        /// Returns false and leaves the subtitle untouched when the dialog gives no path.
        /// </summary>
        internal bool SetSubtitleByDialog()
        {
            string path = GetFileByDialog();
            if (string.IsNullOrEmpty(path))
                return false;

            PathToFileWithSubtitle = path;
            RefreshData();
            return true;
        }

        private static string GetFileByDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = false;

                DialogResult result = dialog.ShowDialog();
                // Only OK or Yes count as a choice; anything else returns the empty string that
                // the caller reads as a cancel.
                if (result != DialogResult.OK && result != DialogResult.Yes)
                    return string.Empty;

                return dialog.FileName;
            }
        }

        internal void ResetSubtitle()
        {
            PathToFileWithSubtitle = null;
            RefreshData();
        }
    }
}
