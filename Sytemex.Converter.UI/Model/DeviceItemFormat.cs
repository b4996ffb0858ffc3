/*
 * Format item whose output settings can be customised: video codec, frame rate and bitrate, sound
 * on or off, audio codec, sample rate, bitrate and channels, and frame size. The info constructor
 * stores the parent device and item info, then runs Initialize. Initialize takes the name,
 * resolves the frame size and copies the custom values into the base descriptive properties.
 * Option getters fall back to Auto values, so a choice is never reported as null. Frame sizes are
 * also recorded in static fields shared by all instances, so an item without a size setting starts
 * from the last size written on any item, or from the first file's original size.
 */
using System;

namespace Sytemex.Converter.UI.Model
{
    public class DeviceItemFormat : DeviceItemBase
    {
        #region Last Value

        /// <summary>
        /// Shared by every instance: written by each CustomFrameSize setter and read by
        /// TrySetCustomWidth and TrySetCustomHeight, where 0 is treated as not yet set.
        /// </summary>
        private static int _lastHeight;

        private static int _lastWidth;

        #endregion

        /// <summary>
        /// Leaves the parent and item info null and does not run Initialize.
        /// </summary>
        public DeviceItemFormat()
        { }

        public DeviceItemFormat(DeviceItemInfo deviceItemInfo, Device parentDevice)
        {
            // Both are assigned before Initialize, which reads the item name from the info and the
            // file extension from the parent.
            _parentDevice = parentDevice;
            _deviceItemInfo = deviceItemInfo;
            Initialize();
        }


        #region PrivateMethod

        private string GetName() { return _deviceItemInfo.DeviceItemName; }
        #endregion

        #region Properties
        #region Settings
        private VideoEncoder _customVideoCodec;

        public VideoEncoder CustomVideoCodec
        {
            get
            {
                // A null codec, including one assigned later, becomes VideoEncoderAuto on the next
                // read; the other Custom* option getters below work the same way with their own
                // Auto value.
                if (_customVideoCodec == null)
                    _customVideoCodec = VideoEncoder.VideoEncoderAuto;
                return _customVideoCodec;
            }
            set
            {
                _customVideoCodec = value;
            }
        }

        private VideoFrameRate _customVideoFrameRate;

        public VideoFrameRate CustomVideoFrameRate
        {
            get
            {
                if (_customVideoFrameRate == null)
                    _customVideoFrameRate = VideoFrameRate.VideoFrameRateAuto;
                return _customVideoFrameRate;
            }
            set
            {
                _customVideoFrameRate = value;
            }
        }

        private Model.VideoBitrate _customVideoBitrate;

        public Model.VideoBitrate CustomVideoBitrate
        {
            get
            {
                if (_customVideoBitrate == null)
                    _customVideoBitrate = Model.VideoBitrate.VideoBitrateAuto;
                return _customVideoBitrate;
            }
            set
            {
                _customVideoBitrate = value;
            }
        }

        /// <summary>
        /// Sound is on by default for a new item.
        /// </summary>
        private bool _isCustomAudioWithSound = true;

        public bool IsCustomAudioWithSound
        {
            get
            {
                return _isCustomAudioWithSound;
            }
            set
            {
                _isCustomAudioWithSound = value;
            }
        }

        private AudioEncoder _customAudioEncoder;

        public AudioEncoder CustomAudioEncoder
        {
            get
            {
                if (_customAudioEncoder == null)
                    _customAudioEncoder = AudioEncoder.AudioEncoderAuto;
                return _customAudioEncoder;
            }
            set
            {
                _customAudioEncoder = value;
            }
        }

        private AudioSampleRate _customAudioSampleRate;

        public AudioSampleRate CustomAudioSampleRate
        {
            get
            {
                if (_customAudioSampleRate == null)
                    _customAudioSampleRate = AudioSampleRate.AudioSampleRateAuto;
                return _customAudioSampleRate;
            }
            set
            {
                _customAudioSampleRate = value;
            }
        }

        private Model.AudioBitrate _customAudioBitrate;

        public Model.AudioBitrate CustomAudioBitrate
        {
            get
            {
                if (_customAudioBitrate == null)
                    _customAudioBitrate = Model.AudioBitrate.AudioBitrateAuto;
                return _customAudioBitrate;
            }
            set
            {
                _customAudioBitrate = value;
            }
        }

        private AudioChannel _customAudioChannel;

        public AudioChannel CustomAudioChannel
        {
            get
            {
                if (_customAudioChannel == null)
                    _customAudioChannel = AudioChannel.AudioChannelAuto;
                return _customAudioChannel;
            }
            set
            {
                _customAudioChannel = value;
            }
        }

        private int _customFrameSizeWidth;

        public int CustomFrameSizeWidth
        {
            get
            {
                return _customFrameSizeWidth;
            }
            set
            {
                if (_customFrameSizeWidth != value)
                    _customFrameSizeWidth = value;
                // The static value is updated on every assignment, even an unchanged one, so the
                // last width entered on any item carries over to items created afterwards.
                _lastWidth = _customFrameSizeWidth;
            }
        }

        private int _customFrameSizeHeight;

        public int CustomFrameSizeHeight
        {
            get
            {
                return _customFrameSizeHeight;
            }
            set
            {
                if (_customFrameSizeHeight != value)
                    _customFrameSizeHeight = value;
                _lastHeight = _customFrameSizeHeight;
            }
        }
        #endregion
        #endregion


        #region MethodsOverride
        public override void Initialize()
        {
            // Name is set first because the size lookups compare it with the original-frame name.
            // Sizes are resolved before Width and Height copy them. The sizes are written to the
            // fields directly, so initialising leaves the static last size alone.
            Name = GetName();

            TrySetCustomWidth();
            TrySetCustomHeight();
            Size = "";
            Width = CustomFrameSizeWidth;
            Height = CustomFrameSizeHeight;
            VideoFormat = "";
            AudioFormat = "";
            FileExtension = _parentDevice.BaseFileExt;

            // The option values are read through their getters, so a new item takes each Auto
            // value's bitrate, code, rate or channel count.
            AudioBitrate = CustomAudioBitrate.Bitrate;
            VideoBitrate = CustomVideoBitrate.Bitrate;
            VideoCodec = CustomVideoCodec.VideoEncoderCodeString;
            FrameRate = CustomVideoFrameRate.FrameRate;
            HasSound = IsCustomAudioWithSound;
            SampleRate = CustomAudioSampleRate.SampleRate;
            AudioChannels = CustomAudioChannel.Channels;
            AudioCodec = CustomAudioEncoder.AudioEncoderString;

            // Only the original-frame item is marked as keeping the source size.
            IsSameSize = Name == Properties.Resources.FormatSettingsOriginalFrame;
        }

        public override void GetImage()
        {
        }

        private bool _isSameSize;
        public bool IsSameSize
        {
            get { return _isSameSize; }
            set { _isSameSize = value; }
        }
        #endregion

        /// <summary>
        /// Занимается помиском размера кастомного фрейма.
        /// </summary>
        private void TrySetCustomWidth()
        {
            // The original-frame item takes the first file's width. Other items use the SizeWidth
            // setting; if that is missing or not a number, they take the last width set on any
            // item, or the first file's width when none has been set. Example: no setting, and 640
            // entered earlier on another item, gives 640.
            if (Name == Properties.Resources.FormatSettingsOriginalFrame)
            {
                _customFrameSizeWidth = GetOriginalWidth();
            }
            else
            {
                _customFrameSizeWidth = GetIntSetting("SizeWidth");
                if (_customFrameSizeWidth == -1)
                    _customFrameSizeWidth = _lastWidth == 0 ? GetOriginalWidth() : _lastWidth;
            }
        }

        private int GetIntSetting(string settingName)
        {
            string itemValue = GetSettingItem(settingName);
            // Missing, empty and non-numeric values all give -1, so a stored -1 reads the same as
            // a missing value.
            if (String.IsNullOrEmpty(itemValue)) return -1;

            int res;
            if (Int32.TryParse(itemValue, out res)) return res;

            return -1;
        }

        /// <summary>
        /// Занимается помиском размера кастомного фрейма.
        /// </summary>
        private void TrySetCustomHeight()
        {
            // Mirrors TrySetCustomWidth, using the SizeHeight setting and the height values.
            if (Name == Properties.Resources.FormatSettingsOriginalFrame)
            {
                _customFrameSizeHeight = GetOriginalHeight();
            }
            else
            {
                _customFrameSizeHeight = GetIntSetting("SizeHeight");
                if (_customFrameSizeHeight == -1)
                    _customFrameSizeHeight = _lastHeight == 0 ? GetOriginalHeight() : _lastHeight;
            }
        }

        private int GetOriginalWidth()
        {
            // Reads the first file queued for conversion; returns 0 when the collection is null,
            // its first entry is null, or that entry's IsNotEmpty is false.
            if (FilesController.Instance.FileForConvertCollection != null && FilesController.Instance.FileForConvertCollection[0] != null && FilesController.Instance.FileForConvertCollection[0].IsNotEmpty)
                return FilesController.Instance.FileForConvertCollection[0].VideoOriginalWidth;
            else return 0;
        }

        private int GetOriginalHeight()
        {
            // Same checks as GetOriginalWidth, returning the first file's height.
            if (FilesController.Instance.FileForConvertCollection != null && FilesController.Instance.FileForConvertCollection[0] != null && FilesController.Instance.FileForConvertCollection[0].IsNotEmpty)
                return FilesController.Instance.FileForConvertCollection[0].VideoOriginalHeight;
            else return 0;
        }
    }
}
