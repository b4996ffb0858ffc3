/*
 * Backs the file list screen with one shared instance whose Files is the files controller's own
 * collection, so additions and removals there show up directly. Each change recomputes the
 * normalized file count and switches the form background between two grays by whether the count is
 * odd or even. Clear turns off joining, empties the collection and returns to the start form,
 * while Add opens the file dialog.
 */
using Sytemex.Converter.UI.Model;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows.Media;
using System;

namespace Sytemex.Converter.UI.ViewModel
{
    public class FileListFormVM : ViewModelBase
    {
        private static FileListFormVM _instance;

        public static FileListFormVM Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new FileListFormVM();

                return _instance;
            }
        }

        /// <summary>
        /// Protected so that creation goes through Instance. It sets the count, and so the colour,
        /// before any change arrives.
        /// </summary>
        protected FileListFormVM()
        {
            Files = FilesController.Instance.FileForConvertCollection;
            ListCountItems = FilesController.NormalizedCountFiles;
            Files.CollectionChanged += Files_CollectionChanged;
        }
        #region Files
        public ObservableCollection<FileForConvert> Files
        {
            get;
            set;
        }
        #endregion Files

        #region Buttons
        public ICommand ClearListCommand
        {
            get
            {
                return Commands.GetOrCreateCommand(() => ClearListCommand, () => ClearList());
            }
        }

        private void ClearList()
        {
            VideoRenderer.Instance.IsNeedJoinFiles = false;
            FilesController.Instance.ClearCollection();
            AppVM.Instance.ShowStartForm();
        }

        public ICommand AddFileCommand
        {
            get
            {
                return Commands.GetOrCreateCommand(() => AddFileCommand, () => AddFile());
            }
        }

        private void AddFile()
        {
            FilesController.AddFilesByDialog(false);
        }

        void Files_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ListCountItems = FilesController.NormalizedCountFiles;
        }


        #endregion Buttons

        #region Color
        private static Brush _backgroundLight = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 102, 102, 102));
        private static Brush _backgroundDark = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 51, 51, 51));
        private Brush _formBackgroundColor = _backgroundLight;
        private int _listCountItems = 0;

        /// <summary>
        /// Odd counts get the darker gray and even counts the lighter one: 3 gives remainder 1 and
        /// 51,51,51, while 4 gives 102,102,102. An unchanged value returns early, so no
        /// notification is raised.
        /// </summary>
        private int ListCountItems
        {
            set
            {
                if (_listCountItems == value)
                    return;
                _listCountItems = value;

                int remainder = _listCountItems % 2;

                FormBackgroundColor = remainder>0 ? _backgroundDark : _backgroundLight;
            }
        }

        public Brush FormBackgroundColor
        {
            get
            {
                return _formBackgroundColor;                
            }
            set
            {
                // Brushes are compared by reference, which works because only the two static
                // brushes are ever assigned.
                if (_formBackgroundColor == value)
                    return;

                _formBackgroundColor = value;
                OnPropertyChanged("FormBackgroundColor");
            }
        }
        #endregion Color
    }
}
