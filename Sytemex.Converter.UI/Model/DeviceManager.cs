/*
 * Keeps one shared model of the selectable output devices and formats, and of which device item is
 * selected. On first request, each list is read from XML under the application base directory. A
 * list file Folder\Folder.xml names the entries. Each entry Folder\Name.xml is deserialized into a
 * DeviceInfo with DataContractSerializer, and the button images are then looked up in
 * Folder\DeviceName\. Both lists are cached after loading. The pressed-button and selection
 * helpers work on whichever cached lists exist, and changes reach the UI through ViewModelBase's
 * OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Sytemex.Converter.UI.Utils;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI.Model
{
    public class DeviceManager : ViewModelBase
    {
        /// <summary>
        /// Created on the first read of Instance; the constructor is private, so all callers share
        /// this object.
        /// </summary>
        private static DeviceManager _manager;
        public static DeviceManager Instance
        {
            get
            {
                if (_manager == null)
                    _manager = new DeviceManager();
                return _manager;
            }
        }

        /// <summary>
        /// Both stay null until GetAllDevices or GetAllFormats first succeeds, and are never
        /// reloaded afterwards. While null, the button and selection helpers simply skip them.
        /// </summary>
        private List<Device> _lstDevices;
        private List<Device> _lstFormats;

        private DeviceItemBase _selectedDeviceItem = null;
        private bool _isSelectDeviceYouTube = false;

        private DeviceManager()
        {

        }

        /// <summary>
        /// Clears IsPressedButton on every device in lst except the one passed, compared by
        /// reference; passing null clears them all.
        /// </summary>
        private static void DeactiveAllDeviceButOne(Device device, List<Device> lst)
        {
            if (lst == null) return;
            foreach (Device d in lst)
                if (d.IsPressedButton && d != device)
                    d.IsPressedButton = false;
        }

        /// <summary>
        /// Adds the number of pressed devices to countPressedButton rather than resetting it, so
        /// two calls sharing one counter total both lists. For example, one pressed device and one
        /// pressed format give 2.
        /// </summary>
        private static bool IsContentSelectedDeviceItem(ref int countPressedButton, List<Device> lstDevices)
        {
            if (lstDevices == null) return false;
            bool result = false;
            foreach (Device d in lstDevices)
                if (d.IsPressedButton)
                {
                    result = true;
                    countPressedButton++;
                }
            return result;
        }

        public DeviceItemBase SelectedDeviceItem
        {
            get { return _selectedDeviceItem; }
            set 
            {
                // Assigning the same item again logs nothing and raises no notifications.
                if (_selectedDeviceItem == value) return;
                _selectedDeviceItem = value;
                
                // выставляем режим youtube
                bool isSelectYoutube = false;
                // YouTube mode is on when the item name contains "YOUTUBE" in any case, e.g.
                // "YouTube HD"; a null item turns it off.
                if (_selectedDeviceItem != null
                    && _selectedDeviceItem.Name.ToUpperInvariant().IndexOf("YOUTUBE") > -1)
                {
                    isSelectYoutube = true;
                }
                // Set through the property, so its notification fires only when the mode actually
                // changes.
                IsSelectedDeviceYoutube = isSelectYoutube;
                
                Logger.WriteInfo("SelectedDeviceItem {0}", value != null ? value.ToString() : "null");
                OnPropertyChanged("SelectedDeviceItem");
                // IsSelectedDeviceItem has no setter and is derived from the field, so its change
                // is announced here.
                OnPropertyChanged("IsSelectedDeviceItem");
            }
        }

        public bool IsSelectedDeviceYoutube
        {
            get
            {
                return _isSelectDeviceYouTube;
            }
            set
            {
                if (_isSelectDeviceYouTube == value) return;
                _isSelectDeviceYouTube = value;
                OnPropertyChanged("IsSelectedDeviceYoutube");
            }
        }

        public bool IsSelectedDeviceItem
        {
            get
            {
                return _selectedDeviceItem != null;
            }
        }

        /// <summary>
        /// A name whose XML is missing or unreadable is skipped, because LoadDeviceInfo returns
        /// null for it. DeviceExt is chosen only when button_device.png was found, and isFormats is
        /// passed on as the constructors' extra true argument. An empty name throws from
        /// LoadDeviceInfo out of this method.
        /// </summary>
        private List<Device> GetDevices(string[] deviceNames, string folderName, bool isFormats)
        {
            if (deviceNames == null) return null;
            List<Device> lst = new List<Device>();
            foreach (string deviceName in deviceNames)
            {
                DeviceInfo d = LoadDeviceInfo(deviceName, folderName);

                if (d != null)
                {
                    LoadDeviceInfoPathToImage(d, folderName);
                    if (String.IsNullOrEmpty(d.PathButtonImage))
                        lst.Add(isFormats ? new Device(d, true) : new Device(d));
                    else
                        lst.Add(isFormats ? new DeviceExt(d, true) : new DeviceExt(d));
                }
            }

            return lst;
        }

        public Device[] GetAllDevices()
        {
            try
            {
                // Returns a new array each call, so callers cannot change the cached list; the
                // Device objects inside are shared.
                if (_lstDevices != null)
                    return _lstDevices.ToArray();

                const string FOLDER_NAME = "Devices";

                string[] fileNames = LoadDeviceNames(FOLDER_NAME);
                // A missing or unreadable Devices\Devices.xml caches an empty list, so it is not
                // looked for again.
                if (fileNames == null) _lstDevices = new List<Device>();
                else _lstDevices = GetDevices(fileNames, FOLDER_NAME, false);

                return _lstDevices.ToArray();
            }
            catch (Exception e)
            {
                // An exception thrown before the assignment leaves _lstDevices null, so the next
                // call loads again. An empty name in the list file is one such case.
                Logger.WriteError("DeviceManager.GetAllDevices", "Ошибка при формировании коллекции устройств", e);
                return new Device[]{};
            }
        }

        /// <summary>
        /// Same loading and caching as GetAllDevices, but from the Formats folder and with
        /// isFormats set.
        /// </summary>
        public Device[] GetAllFormats()
        {
            try
            {
                if (_lstFormats != null)
                    return _lstFormats.ToArray();

                const string FOLDER_NAME = "Formats";

                string[] fileNames = LoadDeviceNames(FOLDER_NAME);
                if (fileNames == null) _lstFormats = new List<Device>();
                else _lstFormats = GetDevices(fileNames, FOLDER_NAME, true);

                return _lstFormats.ToArray();
            }
            catch (Exception e)
            {
                Logger.WriteError("DeviceManager.GetAllFormats", "Ошибка при формировании коллекции устройств", e);
                return new Device[] { };
            }
        }

        /// <summary>
        /// Covers both lists, so pressing any device or format button releases the pressed ones in
        /// either list.
        /// </summary>
        public void DeactiveAllDeviceButOne(Device device)
        {
            DeactiveAllDeviceButOne(device, _lstDevices);
            DeactiveAllDeviceButOne(device, _lstFormats);
        }

        private DeviceInfo LoadDeviceInfo(string deviceName, string folderName)
        {
            if (String.IsNullOrEmpty(deviceName))
                throw new ArgumentNullException("deviceName", "Argument deviceName not nullable");

            string fileName = AppDomain.CurrentDomain.BaseDirectory + folderName + @"\" + deviceName + ".xml";
            DeviceInfo device = null;
            DataContractSerializer dcs = new DataContractSerializer(typeof(DeviceInfo));
            // A missing file only logs a warning and gives null; a file that fails to deserialize
            // logs an error and also gives null.
            if (!File.Exists(fileName))
            {
                Logger.WriteWarning("LoadDeviceInfo", "Не найдено файл " + deviceName + ".xml Полное имя: " + fileName);
                return null;
            }

            XmlReader xmlReader = null;
            try
            {
                xmlReader = XmlReader.Create(fileName);
                device = (DeviceInfo)dcs.ReadObject(xmlReader);
            }
            catch (Exception ex)
            {
                Logger.WriteError("DeviceManager.LoadDeviceInfo", "Ошибка при восстановлении устройства из файла '" + fileName + "'", ex);
            }
            finally
            {
                // The reader is closed whether or not ReadObject succeeded.
                if (xmlReader != null) xmlReader.Close();
            }

            return device;
        }

        /// <summary>
        /// Every path is built from DeviceInfo.DeviceName, not the name in the list file. Each
        /// property is set only when its folder or file exists, so otherwise it keeps whatever
        /// value it had. DeviceFolder is what LoadDeviceItemImagePath later searches, and only
        /// PathButtonImage decides between Device and DeviceExt in GetDevices.
        /// </summary>
        private void LoadDeviceInfoPathToImage(DeviceInfo deviceInfo, string folderName)
        {
            if (deviceInfo == null) return;
            try
            {   
                string deviceDirectoryPath = AppDomain.CurrentDomain.BaseDirectory + folderName + @"\" + deviceInfo.DeviceName;
                if (Directory.Exists(deviceDirectoryPath))
                    deviceInfo.DeviceFolder = deviceDirectoryPath;


                const string typeImageNormal = @"\button_device_normal.png";
                string imageButtonNormalPath = AppDomain.CurrentDomain.BaseDirectory + folderName + @"\" + deviceInfo.DeviceName + typeImageNormal;
                if (File.Exists(imageButtonNormalPath))
                    deviceInfo.PathButtonImageNormal = imageButtonNormalPath;


                const string typeImageOver = @"\button_device_over.png";
                string imageButtonOverPath = AppDomain.CurrentDomain.BaseDirectory + folderName + @"\" + deviceInfo.DeviceName + typeImageOver;
                if (File.Exists(imageButtonOverPath))
                    deviceInfo.PathButtonImageOver = imageButtonOverPath;


                const string typeImagePressed = @"\button_device_pressed.png";
                string imageButtonPressedPath = AppDomain.CurrentDomain.BaseDirectory + folderName + @"\" + deviceInfo.DeviceName + typeImagePressed;
                if (File.Exists(imageButtonPressedPath))
                    deviceInfo.PathButtonImagePressed = imageButtonPressedPath;


                const string typeImage = @"\button_device.png";
                string imageButtonPath = AppDomain.CurrentDomain.BaseDirectory + folderName + @"\" + deviceInfo.DeviceName + typeImage;
                if (File.Exists(imageButtonPath))
                    deviceInfo.PathButtonImage = imageButtonPath;
            }
            catch (Exception ex)
            {
                Logger.WriteError("DeviceManager.LoadDeviceInfoPathToImage()", "Ошибка при восстановлении путей к иконкам кнопки", ex);
            }
        }

        /// <summary>
        /// Reads Folder\Folder.xml, e.g. Formats\Formats.xml, as a serialized string array of entry
        /// names. Returns null when that file is missing or cannot be read.
        /// </summary>
        private string[] LoadDeviceNames(string folderName)
        {
            string fileName = AppDomain.CurrentDomain.BaseDirectory + folderName + @"\" + folderName + ".xml";
            string[] devices = null;
            DataContractSerializer dcs = new DataContractSerializer(typeof(string[]));
            if (!File.Exists(fileName)) return null;
            XmlReader xmlReader = null;
            try
            {
                xmlReader = XmlReader.Create(fileName);
                devices = (string[])dcs.ReadObject(xmlReader);
            }
            catch (Exception ex)
            {
                Logger.WriteError("DeviceManager.LoadDeviceNames", "Ошибка при получении списка устройств из файла '" + fileName + "'", ex);
            }
            finally
            {
                if (xmlReader != null) xmlReader.Close();
            }

            return devices;
        }

        /// <summary>
        /// Sets the item image to DeviceFolder\ImageName.png when that file exists. When the parent
        /// device had no subfolder, DeviceFolder is unset, Directory.Exists returns false and
        /// nothing changes.
        /// </summary>
        internal void LoadDeviceItemImagePath(DeviceItemNormal deviceItem, DeviceItemInfo deviceItemInfo)
        {
            if (deviceItem == null) return;
            if (deviceItemInfo == null) return;
            try
            {
                string deviceDirectoryPath = deviceItem.ParentDevice.DeviceFolder;

                if (!Directory.Exists(deviceDirectoryPath)) return;
                string fullimageName = deviceDirectoryPath + @"\" + deviceItemInfo.ImageName+".png";
                if (File.Exists(fullimageName))
                    deviceItemInfo.PathItemImage = fullimageName;
            }
            catch (Exception ex)
            {
                Logger.WriteError("DeviceManager.LoadDeviseItemImagePath()", "Ошибка при восстановлении путей к иконкам кнопки", ex);
            }
        }

        /// <summary>
        /// Counts pressed buttons across both lists and logs an error when more than one is
        /// pressed.
        /// </summary>
        internal void RefreshIsSelectedDeviceItem()
        {
            int countPressedButton = 0;
            bool isContentSelectedDeviceItem = IsContentSelectedDeviceItem(ref countPressedButton, _lstDevices);
            bool isContentSelectedFormatItem = IsContentSelectedDeviceItem(ref countPressedButton, _lstFormats);
            if (countPressedButton > 1)
                Logger.WriteError("DeviceManager", "countPressedButton = " + countPressedButton);

            // With nothing pressed, the field is cleared directly rather than through the setter.
            // So no SelectedDeviceItem notification or log entry is made, and
            // IsSelectedDeviceYoutube keeps its current value; only IsSelectedDeviceItem is
            // announced.
            if (!isContentSelectedDeviceItem && !isContentSelectedFormatItem)
            {
                _selectedDeviceItem = null;
                OnPropertyChanged("IsSelectedDeviceItem");
            }
        }
    }
}
