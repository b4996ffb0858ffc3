/*
 * Models one selectable device profile as a bindable object. Its name, description, base video and
 * audio formats and file extension come from a DeviceInfo, with fixed fallback values when none
 * was given. Its item list comes either from the DeviceInfo's own items or, when asked at
 * construction, from generated frame-size formats. For the device button it loads normal, hover
 * and pressed images on first use and swaps the current one as the mouse-over and pressed states
 * change, raising a ButtonImage change notice each time. Pressing a device goes through the shared
 * DeviceManager and the device's Expander, so Expander must be assigned before IsPressedButton is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Animation;
using Sytemex.Converter.UI.Properties;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Collections.ObjectModel;
using Sytemex.Converter.UI.ViewModel;

namespace Sytemex.Converter.UI.Model
{
    public class Device : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Null only after the parameterless constructor. The name, description and base-format
        /// properties fall back to fixed text then; DeviceFolder, AudioExtension and the button
        /// images read it directly.
        /// </summary>
        protected DeviceInfo _deviceInfo;
        private BitmapImage _buttonImageNormal;
        private BitmapImage _buttonImageOver;
        private BitmapImage _buttonImagePressed;
        private BitmapImage _buttonImageCurrent;
        private bool _isMouseOver;
        private bool _isPressed;
        /// <summary>
        /// Position of the device's button; only MarginDevice reads it.
        /// </summary>
        private Int32 _index = 0;
        /// <summary>
        /// Null until Items is first read or SetItemsByFrameSize fills it; whichever happens first
        /// fixes the item list for the life of the device.
        /// </summary>
        private List<DeviceItemBase> _lstItems;
        private DeviceItemBase _selectedDeviceItem = null;
        private int _selectedQuality;



        #endregion

        public Device() { }

        public Device(DeviceInfo deviceInfo)
        {
            _deviceInfo = deviceInfo;
            // Every device built from a DeviceInfo starts at quality 3; the parameterless
            // constructor leaves it at 0.
            this.SelectedQuality = 3;
        }

        public Device(DeviceInfo deviceInfo, Boolean generateItemsByFrameSizeCollection)
            : this(deviceInfo)
        {
            // Runs after the chained constructor, so _deviceInfo is already set and DeviceName
            // gives the real name used to pick the frame-size set.
            if (generateItemsByFrameSizeCollection)
                this.SetItemsByFrameSize();
        }


        /// <summary>
        /// Returns fallback text when no DeviceInfo was given; SetItemsByFrameSize tests this text,
        /// so such a device gets the base frame sizes.
        /// </summary>
        public String DeviceName
        {
            get
            {
                if (_deviceInfo == null)
                    return "Device Name not loaded";
                else
                    return _deviceInfo.DeviceName;
            }
        }

        /// <summary>
        /// Not set here. IsPressedButton dereferences it on every change, so the owner must assign
        /// it first.
        /// </summary>
        internal DeviceExpander Expander { get; set; }

        #region for DeviceItemPanel

        public String DeviceDescription
        {
            get
            {
                if (_deviceInfo == null)
                    return "Device Description not loaded";
                else
                    return _deviceInfo.DeviceDescription;
            }
        }
        public ReadOnlyCollection<DeviceItemBase> Items
        {
            get
            {
                // Builds from DeviceInfo only when no generated list exists yet, turning each
                // entry into a DeviceItemNormal tied back to this device. A DeviceInfo with no
                // items gives an empty list, not null.
                if (_lstItems == null)
                {
                    _lstItems = new List<DeviceItemBase>();
                    if (_deviceInfo != null && _deviceInfo.Items != null)
                        foreach (DeviceItemInfo di in _deviceInfo.Items)
                            _lstItems.Add(new DeviceItemNormal(di, this));
                }
                // Returns a new wrapper on each read, but over the same list, so later changes to
                // _lstItems show through.
                return new ReadOnlyCollection<DeviceItemBase>(_lstItems);
            }
        }



        #endregion


        #region generate Device Items with Frame Size
        private void SetItemsByFrameSize()
        {
            this._lstItems = new List<DeviceItemBase>();
            // Matches YOUTUBE anywhere in the name, whatever the case. Such a device gets one
            // item, built from the hd1080 frame size and named after the device, and no custom
            // items.
            if (DeviceName.ToUpperInvariant().IndexOf("YOUTUBE") >= 0)
            {
                // Создаем и добавляем YouTube - формат
                DeviceItemInfo dii = DeviceItemInfo.GetDeviceItemInfoByFrameSize(FrameSizes.GetFrameSize("hd1080"));
                dii.DeviceItemName = this.DeviceName;
                dii.AddSetting(new DeviceSetting("Video", this.BaseVideo));
                dii.AddSetting(new DeviceSetting("Audio", this.BaseAudio));
                dii.AddSetting(new DeviceSetting("FileExtention", this.BaseFileExt));
                _lstItems.Add(new DeviceItemFormat(dii, this));
            }
            else
            {
                IList<FrameSize> lstFrameSizes;
                // Needs the whole name to be 3GP, in any case; every other name uses the
                // base-format sizes.
                if (DeviceName.ToUpper() == "3GP")
                    lstFrameSizes = FrameSizes.FrameSizes3GP;
                else
                    lstFrameSizes = FrameSizes.FrameSizesForBaseFormat;

                foreach (FrameSize frameSize in lstFrameSizes)
                    CreateFormatDeviceItemByFrameSize(frameSize);

                // Called after the loop because it inserts at index 0, which puts its two items
                // ahead of all frame-size items.
                CreateUserFormatDeviceItem();
            }
        }

        /// <summary>
        /// Both items carry only the setting Custom=Custom and none of the Video, Audio or
        /// FileExtention settings. Each is inserted at index 0, so the second insert ends up first:
        /// the FormatSettingsOriginalFrame item leads, then the FormatSettingsCustomFrame item,
        /// then the frame sizes.
        /// </summary>
        private void CreateUserFormatDeviceItem()
        {
            DeviceItemInfo customFrameInfo = new DeviceItemInfo();
            customFrameInfo.DeviceItemName = Resources.FormatSettingsCustomFrame;
            customFrameInfo.AddSetting(new DeviceSetting("Custom", "Custom"));
            _lstItems.Insert(0, new DeviceItemFormat(customFrameInfo, this));

            DeviceItemInfo originalFrameInfo = new DeviceItemInfo();
            originalFrameInfo.DeviceItemName = Resources.FormatSettingsOriginalFrame;
            originalFrameInfo.AddSetting(new DeviceSetting("Custom", "Custom"));
            _lstItems.Insert(0, new DeviceItemFormat(originalFrameInfo, this));
        }
        /// <summary>
        /// Names the item by the frame size's ToString text and gives it the device's base video,
        /// audio and extension under the keys Video, Audio and FileExtention. Items are appended in
        /// the order of the frame-size list.
        /// </summary>
        private void CreateFormatDeviceItemByFrameSize(FrameSize frameSize)
        {
            DeviceItemInfo di = DeviceItemInfo.GetDeviceItemInfoByFrameSize(frameSize);
            di.DeviceItemName = frameSize.ToString();
            di.AddSetting(new DeviceSetting("Video", this.BaseVideo));
            di.AddSetting(new DeviceSetting("Audio", this.BaseAudio));
            di.AddSetting(new DeviceSetting("FileExtention", this.BaseFileExt));
            _lstItems.Add(new DeviceItemFormat(di, this));
        }

        #endregion


        #region UI
        internal Int32 Index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }
        
        /// <summary>
        /// Only index 6 drops the 10-pixel right gap: index 5 gives (0,0,10,4), while index 6 gives
        /// (0,0,0,4).
        /// </summary>
        public virtual Thickness MarginDevice
        {
            get
            {
                if (this.Index == 6)
                    return new Thickness(0, 0, 0, 4);
                else
                    return new Thickness(0, 0, 10, 4);
            }
        }

        #region button image
        public virtual BitmapImage ButtonImage
        {
            get
            {
                // The images load on the first read. Until a state change picks another image, the
                // current image falls back to the normal one.
                if (this._buttonImageNormal == null)
                    this.SetButtonImage();

                if (this._buttonImageCurrent == null)
                    this._buttonImageCurrent = this._buttonImageNormal;

                return this._buttonImageCurrent;
            }
        }

        public Boolean IsMouseOver
        {
            get
            {
                return _isMouseOver;
            }
            set
            {
                // An unchanged value returns early, so repeated mouse events cause no image
                // refresh and no notice.
                if (_isMouseOver == value)
                    return;
                _isMouseOver = value;

                this.RefreshCurrentImage();
            }
        }

        private void RefreshCurrentImage()
        {
            this.RefreshCurrentImage(false);
        }

        /// <summary>
        /// Chooses the image in priority order. isPress is true only when called from
        /// IsPressedButton, so right after a press the pressed image shows even under the mouse; on
        /// later hover changes the hover image wins over pressed. Example: pressed while hovered
        /// gives the pressed image; the mouse leaving keeps the pressed image; the mouse entering
        /// again gives the hover image. With neither flag set the normal image is used.
        /// </summary>
        private void RefreshCurrentImage(Boolean isPress)
        {
            BitmapImage bitmapImage = this._buttonImageNormal;
            if (isPress && this._isPressed)
                bitmapImage = this._buttonImagePressed;
            else if (this._isMouseOver)
                bitmapImage = this._buttonImageOver;
            else if (this._isPressed)
                bitmapImage = this._buttonImagePressed;

            // The notice is raised only when the chosen image object actually changes.
            if (this._buttonImageCurrent == bitmapImage)
                return;
            _buttonImageCurrent = bitmapImage;

            OnPropertyChanged("ButtonImage");
        }

        public Boolean IsPressedButton
        {
            get
            {
                return this._isPressed;
            }
            set
            {
                // An unchanged value returns early, so none of the expander or manager calls below
                // run twice.
                if (this._isPressed == value)
                    return;

                this._isPressed = value;

                // Only a press, not a release, goes through DeviceManager with this device and
                // makes this device the expander's current device.
                if (this._isPressed)
                {
                    DeviceManager.Instance.DeactiveAllDeviceButOne(this);
                    this.Expander.CurrentDevice = this;
                }

                // Runs for both press and release, and after CurrentDevice is set, so the expander
                // sees the new device when it updates.
                this.Expander.RefreshIsExpanded();

                this.RefreshCurrentImage(true);

                OnPropertyChanged("IsPressedButton");

                // Comes last, so the selected-item refresh sees this device's new pressed state.
                DeviceManager.Instance.RefreshIsSelectedDeviceItem();
            }
        }

        /// <summary>
        /// For each of the three states, a non-empty path from DeviceInfo is loaded as an absolute
        /// URI; otherwise a bundled image under Resources/Images is used. Every image is cropped to
        /// the 66×65 region at the top left of its source. Requires _deviceInfo to be set.
        /// </summary>
        private void SetButtonImage()
        {
            if (!String.IsNullOrEmpty(this._deviceInfo.PathButtonImageNormal))
            {
                this._buttonImageNormal = new BitmapImage();
                this._buttonImageNormal.BeginInit();
                this._buttonImageNormal.SourceRect = new Int32Rect(0, 0, 66, 65);
                this._buttonImageNormal.UriSource = new Uri(this._deviceInfo.PathButtonImageNormal, UriKind.Absolute);
                this._buttonImageNormal.EndInit();
            }
            else
            {
                this._buttonImageNormal = new BitmapImage();
                this._buttonImageNormal.BeginInit();
                this._buttonImageNormal.SourceRect = new Int32Rect(0, 0, 66, 65);
                this._buttonImageNormal.UriSource = new Uri("../Resources/Images/button_apple_n.png", UriKind.Relative);
                this._buttonImageNormal.EndInit();
            }

            if (!String.IsNullOrEmpty(this._deviceInfo.PathButtonImageOver))
            {
                this._buttonImageOver = new BitmapImage();
                this._buttonImageOver.BeginInit();
                this._buttonImageOver.SourceRect = new Int32Rect(0, 0, 66, 65);
                this._buttonImageOver.UriSource = new Uri(this._deviceInfo.PathButtonImageOver, UriKind.Absolute);
                this._buttonImageOver.EndInit();
            }
            else
            {
                this._buttonImageOver = new BitmapImage();
                this._buttonImageOver.BeginInit();
                this._buttonImageOver.SourceRect = new Int32Rect(0, 0, 66, 65);
                this._buttonImageOver.UriSource = new Uri("../Resources/Images/button_apple_over.png", UriKind.RelativeOrAbsolute);
                this._buttonImageOver.EndInit();
            }

            if (!String.IsNullOrEmpty(this._deviceInfo.PathButtonImagePressed))
            {
                this._buttonImagePressed = new BitmapImage();
                this._buttonImagePressed.BeginInit();
                this._buttonImagePressed.SourceRect = new Int32Rect(0, 0, 66, 65);
                this._buttonImagePressed.UriSource = new Uri(this._deviceInfo.PathButtonImagePressed, UriKind.Absolute);
                this._buttonImagePressed.EndInit();
            }
            else
            {
                this._buttonImagePressed = new BitmapImage();
                this._buttonImagePressed.BeginInit();
                this._buttonImagePressed.SourceRect = new Int32Rect(0, 0, 66, 65);
                this._buttonImagePressed.UriSource = new Uri("../Resources/Images/button_apple_press.png", UriKind.RelativeOrAbsolute);
                this._buttonImagePressed.EndInit();
            }
        }

        #endregion

        #endregion



        /// <summary>
        /// Plain storage with no change notice; the DeviceInfo constructors set it to 3.
        /// </summary>
        public Int32 SelectedQuality
        {
            get
            {
                return this._selectedQuality;
            }
            set
            {
                this._selectedQuality = value;
            }
        }


        public DeviceItemBase SelectedDeviceItem
        {
            get
            {
                // Falls back to the first item and caches it. With no items the value stays null
                // and the next read tries again.
                if (_selectedDeviceItem == null)
                {
                    if (this.Items != null && this.Items.Count > 0)
                        _selectedDeviceItem = this.Items[0];
                }
                return _selectedDeviceItem;
            }
            set
            {
                // Null is ignored, so once an item is chosen the selection can be replaced but not
                // cleared.
                if (value == null)
                    return;
                _selectedDeviceItem = value;
            }
        }


        #region Equals, ToString, GetHashCode
        /// <summary>
        /// Two devices are equal when their DeviceName matches exactly, case included. Devices
        /// built without a DeviceInfo share the fallback name and so compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj))
                return true;

            Device device = obj as Device;

            if (device == null)
                return false;

            return this.DeviceName == device.DeviceName;
        }

        public override int GetHashCode()
        {
            return this.DeviceName == null ? 0 : this.DeviceName.GetHashCode();
        }

        public override string ToString()
        {
            return this.DeviceName;
        }
        #endregion

        public String DeviceFolder
        {
            get
            {
                return this._deviceInfo.DeviceFolder;
            }
        }

        /// <summary>
        /// The fallbacks MPEG4, .mpg and AAC apply only when no DeviceInfo was given; whatever
        /// DeviceInfo holds, even null, is passed through.
        /// </summary>
        public String BaseVideo
        {
            get
            {
                if (this._deviceInfo == null)
                    return "MPEG4";
                return this._deviceInfo.BaseVideo;
            }
        }

        public String BaseFileExt
        {
            get
            {
                if (this._deviceInfo == null)
                    return ".mpg";
                return this._deviceInfo.BaseFileExt;
            }
        }

        public String BaseAudio
        {
            get
            {
                if (this._deviceInfo == null)
                    return "AAC";
                return this._deviceInfo.BaseAudio;
            }
        }

        /// <summary>
        /// Reads DeviceInfo directly with no fallback, so it requires a DeviceInfo.
        /// </summary>
        public String AudioExtension
        {
            get
            {
                return this._deviceInfo.AudioExtension;
            }
        }
    }
}
