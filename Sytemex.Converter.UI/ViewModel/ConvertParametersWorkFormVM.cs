/*
 * Builds the device list and the format list for the conversion parameters form from DeviceManager
 * when the view model is constructed. Both lists go through one routine that numbers items 1 to 6
 * inside an expander item. That routine appends each filled expander to the same flat list right
 * after its items, so the list interleaves items and expanders. Devices get plain expanders and
 * formats get custom-settings expanders.
 */
using System.Collections.ObjectModel;
using Sytemex.Converter.UI.Model;

namespace Sytemex.Converter.UI.ViewModel
{
    internal class ConvertParametersWorkFormVM : ViewModelBase
    {
        private const int MaxDevicesWithinOneExpander = 6;

        public ObservableCollection<Device> Devices => _devicesCollection;
        
        public ObservableCollection<Device> Formats => _formatsCollection;
        

        private ObservableCollection<Device> _devicesCollection = new ObservableCollection<Device>();
        private ObservableCollection<Device> _formatsCollection = new ObservableCollection<Device>();

        public ConvertParametersWorkFormVM()
        {
            InitializeDevices();
            InitializeFormats();
        }

        public ConvertParametersWorkFormVM(SetConvertParametersFormVM parentViewModel) : this()
        {
        }

        private void InitializeDevices()
        {
            var devices = DeviceManager.Instance.GetAllDevices();
            InitializeCollectionWithDevices(devices, _devicesCollection, false);
        }

        private void InitializeFormats()
        {
            var devices = DeviceManager.Instance.GetAllFormats();
            InitializeCollectionWithDevices(devices, _formatsCollection, true);
        }

        private static void InitializeCollectionWithDevices(Device[] devices, ObservableCollection<Device> deviceCollection, bool isFormats)
        {
            // A null or empty array leaves the list empty and creates no expander.
            if(devices == null || devices.Length == 0) return;

            var currentIndex = 1;

            var currentExpander = GetExpanderForDevice(isFormats);

            foreach (var device in devices)
            {
                device.Index = currentIndex;
                device.Expander = currentExpander;

                deviceCollection.Add(device);
                device.Expander.Devices.Add(device);

                ++currentIndex;

                // After six items the expander is appended and a fresh one starts again at index
                // 1. With 8 devices, items 1 to 6 and their expander come first, then items 7 and
                // 8 as indexes 1 and 2 in a second expander that is added below.
                if (currentIndex <= MaxDevicesWithinOneExpander) continue;

                deviceCollection.Add(currentExpander);

                currentExpander = GetExpanderForDevice(isFormats);
                currentIndex = 1;
            }

            // With an exact multiple of six, say 6 items, the fresh expander stays empty and is
            // not added.
            if (currentExpander.Devices.Count > 0 && !deviceCollection.Contains(currentExpander))
                deviceCollection.Add(currentExpander);
        }

        private static DeviceExpander GetExpanderForDevice(bool getCustomSettingsExpander)
        {
            return getCustomSettingsExpander ? new DeviceCustomSettingsExpander() : new DeviceExpander();
        }
    }
}
