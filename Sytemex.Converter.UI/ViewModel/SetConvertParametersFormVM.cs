/*
 * Holds state for the convert parameters form: whether a device item is selected, mirrored from
 * DeviceManager's change events, and whether to split files. A summary text is shown while
 * splitting is on. Splitting cannot be turned on while the selected device is YouTube. The summary
 * counts the non-empty files in FilesController's list and adds up their durations.
 */
using Sytemex.Converter.UI.Model;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Sytemex.Converter.UI.Properties;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.ViewModel
{
    public class SetConvertParametersFormVM : ViewModelBase
    {
        private bool _isDeviceItemSelected;
        private bool _shouldSplitFiles;
        private string _splitText;
        private Visibility _splitTextVisibility = Visibility.Collapsed;

        public SetConvertParametersFormVM()
        {
            DeviceManager.Instance.PropertyChanged += Instance_PropertyChanged;
        }

        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSelectedDeviceItem is mirrored; other DeviceManager changes are ignored.
            if (e.PropertyName == "IsSelectedDeviceItem")
                IsDeviceItemSelected = DeviceManager.Instance.IsSelectedDeviceItem;
        }


        #region PROPERTIES

        public bool IsDeviceItemSelected
        {
            get => _isDeviceItemSelected;
            set
            {
                if (_isDeviceItemSelected == value) return;

                _isDeviceItemSelected = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldSplitFiles
        {
            get => _shouldSplitFiles;
            set
            {
                // The guard compares against the requested value, not the stored result.
                if (_shouldSplitFiles == value) return;

                // Asking to split while YouTube is selected keeps the flag false. The notification
                // and text refresh below still run, so a bound toggle is told to read false again.
                if (value && DeviceManager.Instance.IsSelectedDeviceYoutube)
                    _shouldSplitFiles = false;
                else
                    _shouldSplitFiles = value;

                OnPropertyChanged();
                SetSplitTextData();
            }
        }

        private void SetSplitTextData()
        {
            if (_shouldSplitFiles)
            {
                SplitTextVisibility = Visibility.Visible;
                
                // With three files of which two are non-empty, with durations 60 and 90, the count
                // is 2 and 150 goes to DurationToStr.
                var count = FilesController.Instance.FileForConvertCollection.Count(x => x.IsNotEmpty);

                long totalDuration = 0;
                foreach (var file in FilesController.Instance.FileForConvertCollection.Where(x => x.IsNotEmpty))
                    totalDuration += file.Duration;
            
                var durationStr = Helpers.DurationToStr(totalDuration);
                
                // The text is rebuilt only when splitting turns on; later changes to the file list
                // do not update it here.
                SplitText = $"{count} {Resources.FormConvertParametersSplitFiles} ({durationStr})";
            }
            else
                SplitTextVisibility = Visibility.Collapsed;
        }

        public Visibility SplitTextVisibility
        {
            get => _splitTextVisibility;
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                _splitTextVisibility = value;
                OnPropertyChanged();
            }
        }

        public string SplitText
        {
            get => _splitText;
            set
            {
                _splitText = value;
                OnPropertyChanged();
            }
        }

        public string ButtonSplitFilesText => Resources.ButtonSplitFilesNormal;

        #endregion //PROPERTIES
    } //SetConvertParametersFormVM
} //Sytemex.Converter.UI.ViewModel
