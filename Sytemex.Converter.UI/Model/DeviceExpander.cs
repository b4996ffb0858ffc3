/*
 * Base expander that holds the current device, a quality slider and a list of device buttons, and
 * passes the selected device item on to both the device and DeviceManager. Setting CurrentDevice
 * or calling RefreshIsExpanded ends in RefreshExpanderData. That method first maps the slider to
 * the device's quality, then lets the subclass refresh through the RefreshExpandedData hook, then
 * notifies the shared bindings. Selecting an item calls the SelectedDeviceItemChanged hook with
 * the new and old items. The pointer margin moves under the device whose button is pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Sytemex.Converter.UI.Model
{
    class DeviceExpander : Device
    {
        private bool _isExpandedDevice;

        public DeviceExpander()
        {
            InitSettings();
        }

        private void InitSettings()
        {
            // A start of 50 falls in the Normal band; with no device yet, ChangeQuality only sets
            // the text.
            SliderValue = 50;
        }


        #region Properties
        /// <summary>
        /// A left margin of 25 is where MovePointer places the pointer for device 1.
        /// </summary>
        private Thickness _marginForPointer = new Thickness(25, 0, 0, 0);
        private List<Device> _lstDevices = new List<Device>();

        public bool IsExpandedDevice
        {
            get
            {
                // This reads false for the custom-settings expander whenever Config.IsAudio is
                // set, whatever was stored; the setter still stores the value and notifies.
                if (Config.IsAudio && this is DeviceCustomSettingsExpander)
                    return false;
                return _isExpandedDevice;
            }
            set
            {
                if (_isExpandedDevice == value) return;
                _isExpandedDevice = value;
                OnPropertyChanged("IsExpandedDevice");
            }
        }

        private double _sliderValue;
        public double SliderValue
        {
            get { return _sliderValue; }
            // There is no equality check, so every assignment notifies and reapplies the quality
            // bands.
            set
            {
                _sliderValue = value;
                OnPropertyChanged("SliderValue");
                ChangeQuality();
            }
        }

        /// <summary>
        /// Below 30 is quality 1 (poor), below 80 is 2 (normal), and 80 and up is 3 (excellent);
        /// for example, 79.9 gives 2 and 80 gives 3. The quality is written to the current device,
        /// so the device follows the slider.
        /// </summary>
        private void ChangeQuality()
        {
            if (CurrentDevice == null)
            {
                TextQuality = Properties.Resources.FormDeviceSettingsVideoQualityNormal;
                return;
            }

            if (_sliderValue < 30)
            {
                TextQuality = Properties.Resources.FormDeviceSettingsVideoQualityPoor;
                CurrentDevice.SelectedQuality = 1;
            }
            else if (_sliderValue < 80)
            {
                TextQuality = Properties.Resources.FormDeviceSettingsVideoQualityNormal;
                CurrentDevice.SelectedQuality = 2;
            }
            else
            {
                TextQuality = Properties.Resources.FormDeviceSettingsVideoQualityExcellent;
                CurrentDevice.SelectedQuality = 3;
            }
        }

        private string _textQuality;
        public string TextQuality
        {
            get { return _textQuality; }
            set
            {
                _textQuality = value;
                OnPropertyChanged("TextQuality");
            }
        }



        #endregion

        #region Methods

        /// <summary>
        /// Expands under the first device in the list whose button is pressed and moves the pointer
        /// to its Index; with none pressed it collapses. Both paths refresh the bound data.
        /// </summary>
        public void RefreshIsExpanded()
        {
            foreach (Device device in _lstDevices)
            {
                if (device.IsPressedButton)
                {
                    MovePointer(device.Index);
                    IsExpandedDevice = true;
                    RefreshExpanderData();
                    return;
                }
            }
            IsExpandedDevice = false;
            RefreshExpanderData();
        }

        public void RefreshExpanderData()
        {
            // Quality is reapplied before the subclass refresh, so the device's SelectedQuality
            // already matches the slider when the bindings re-read.
            ChangeQuality();
            RefreshExpandedData();
            OnPropertyChanged("CurrentDevice");
            OnPropertyChanged("DeviceItems");
            OnPropertyChanged("SelectedDeviceItemInExpander");
            OnPropertyChanged("TextQuality");
            OnPropertyChanged("SliderValue");
        }

        public override Thickness MarginDevice
        {
            get
            {
                // Index 6 gets no right margin; every other index gets 10.
                if (Index == 6)
                    return new Thickness(0, 0, 0, 4);
                return new Thickness(0, 0, 10, 4);
            }
        }

        public Thickness MarginForPointer
        {
            get
            {
                return _marginForPointer;
            }
        }

        private void MovePointer(int deviceNumber)
        {
            int marginleft = 25;
            int deviceWidth = 66;
            int devicePadding = 12;
            // Device numbers start at 1. The offset is 25 plus 78 for each preceding device (66
            // width plus 12 padding, equal to WidthDevice), so device 3 gives 25 + 2 * 78 = 181.
            int newpadding = marginleft + (deviceNumber - 1) * (deviceWidth + devicePadding);
            _marginForPointer = new Thickness(newpadding, 0, 0, 0);
            OnPropertyChanged("MarginForPointer");
        }

        #endregion

        public int HeightDevice { get { return 65; } }

        public int WidthDevice { get { return 78; } }

        /// <summary>
        /// Returns the list itself, so devices added by callers are the ones RefreshIsExpanded
        /// scans.
        /// </summary>
        public List<Device> Devices { get { return _lstDevices; } }

        #region DeviceProperties

        private Device _currentDevice;
        public Device CurrentDevice
        {
            set
            {
                _currentDevice = value;
                // The slider shows the new device's stored quality (1, 2, 3 fall in the ranges
                // ChangeQuality reads), so RefreshExpanderData keeps it and does not overwrite it.
                if (value != null)
                    _sliderValue = (value.SelectedQuality - 1) * 50;
                // When the new device is null, the slider keeps its previous value and the refresh
                // only resets the text to Normal.
                RefreshExpanderData();
            }
            get
            {
                return _currentDevice;
            }
        }

        /// <summary>
        /// Builds a new array from the device's items on each read; it is null when there is no
        /// device or no item list.
        /// </summary>
        public DeviceItemBase[] DeviceItems
        {
            get
            {
                if (_currentDevice == null || _currentDevice.Items == null)
                    return null;

                return _currentDevice.Items.ToArray();
            }
        }

        public DeviceItemBase SelectedDeviceItemInExpander
        {
            set
            {
                // The manager is updated before the null check, so it receives the value even when
                // there is no current device.
                DeviceManager.Instance.SelectedDeviceItem = value;
                if (_currentDevice == null) return;

                // The old item is captured before assignment so the hook gets both the new and the
                // old item.
                DeviceItemBase oldDeviceItem = _currentDevice.SelectedDeviceItem;
                _currentDevice.SelectedDeviceItem = value;
                OnPropertyChanged("SelectedDeviceItemInExpander");

                SelectedDeviceItemChanged(_currentDevice.SelectedDeviceItem, oldDeviceItem);
            }
            get
            {
                if (_currentDevice == null)
                {
                    DeviceManager.Instance.SelectedDeviceItem = null;
                    return null;
                }

                // Each read copies the device's selection into DeviceManager, keeping the manager
                // in step with what the view last read; with no device the manager is cleared to
                // null.
                DeviceManager.Instance.SelectedDeviceItem = _currentDevice.SelectedDeviceItem;
                return _currentDevice.SelectedDeviceItem;
            }
        }

        protected virtual void SelectedDeviceItemChanged(DeviceItemBase deviceItemNew, DeviceItemBase deviceItemOld)
        { }

        protected virtual void RefreshExpandedData()
        {
        }

        #endregion

        /// <summary>
        /// Equality is identity: two expanders are equal only when they are the same object.
        /// </summary>
        public override bool Equals(object obj)
        {
            //может быть null.
            if (obj == null)
                return false;

            return object.ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
