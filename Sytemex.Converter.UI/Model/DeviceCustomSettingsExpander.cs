/*
 * Backs a format-settings panel for WPF binding. Every codec, bitrate, sample-rate, channel, sound
 * and frame-size property reads and writes through the current device's selected item, cast to
 * DeviceItemFormat, so the choices are stored per item rather than on the expander. When there is
 * no such item, getters return null, false or 0 and setters do nothing. Any change of the selected
 * item, through the base-class hook or SetCustomDeviceItem, ends in RefreshExpandedData, which
 * re-raises the notices for every bound property so the view re-reads them from the new item.
 * Panel height and clip rectangle derive from the custom-settings flag, the sound choice and the
 * device's file extension.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;


namespace Sytemex.Converter.UI.Model
{
    class DeviceCustomSettingsExpander : DeviceExpander
    {
        /// <summary>
        /// The one setting kept on the expander itself rather than on the device item; it chooses
        /// which pair of heights FormDeviceExpanderHeight uses.
        /// </summary>
        private bool _isCustomSettings;

        #region Properties

        /// <summary>
        /// Heights for the four combinations of custom settings and sound; FormDeviceExpanderHeight
        /// picks one and subtracts _heightVideoBlock when the video block is hidden.
        /// </summary>
        private int _heightForCustom = 615;
        private int _heightForCustomNoAudio = 495;
        private int _heightForNotCustomNoAudio = 420;
        private int _heightForNotCustomWithAudio = 540;

        private int _heightVideoBlock = 370;

        public DeviceCustomSettingsExpander()
        {
            InitSettings();
        }

        private void InitSettings() 
        {
            // Assigned through the property, so the notices are raised during construction; the
            // field starts false, so the equality check lets this through.
            IsCustomSettings = true;
        }

        /// <summary>
        /// Example: custom settings with sound gives 615, and for an .mp3 device the video block is
        /// removed, giving 615 - 370 = 245; no custom settings, no sound, on a video device gives
        /// 420.
        /// </summary>
        public int FormDeviceExpanderHeight
        {
            get
            {
                int height = _heightForCustom;
                if (_isCustomSettings)
                    height = AudioWithSound ? _heightForCustom : _heightForCustomNoAudio;
                else
                    height = AudioWithSound ? _heightForNotCustomWithAudio : _heightForNotCustomNoAudio;

                if (!IsEnabledVideoBlock)
                    height -= _heightVideoBlock;

                return height;
            }
        }

        /// <summary>
        /// Frame size stays editable unless the selected item is the original-frame item, matched
        /// by name against the resource string; with no format item selected it is editable.
        /// </summary>
        public bool SizeChangeEnabled
        {
            get { return CurrentDeviceItem == null || CurrentDeviceItem.Name != Properties.Resources.FormatSettingsOriginalFrame; }
        }

        /// <summary>
        /// The clip width is fixed at 456 and only the height varies, which is why every notice for
        /// FormDeviceExpanderHeight is paired with one for this rectangle.
        /// </summary>
        public Rect FormDeviceExpanderClipRectangle
        {
            get { return new Rect(0, 0, 456, FormDeviceExpanderHeight); }
        }

        /// <summary>
        /// Re-evaluated on each read. It is null when there is no device, no selection, or the
        /// selection is another DeviceItemBase subclass. After SetCustomDeviceItem it returns the
        /// new custom-frame item.
        /// </summary>
        private DeviceItemFormat CurrentDeviceItem
        {
            get
            {
                if (CurrentDevice == null || CurrentDevice.SelectedDeviceItem == null)
                    return null;

                return CurrentDevice.SelectedDeviceItem as DeviceItemFormat;
            }
        }

        /// <summary>
        /// The video block counts as disabled only for a base extension of .mp3 or .wav, compared
        /// case-insensitively, so ".Wav" also matches; with no current device it counts as shown.
        /// </summary>
        private bool IsEnabledVideoBlock
        {
            get
            {
                if (CurrentDevice == null) return true;
                if (CurrentDevice.BaseFileExt.ToUpperInvariant() == ".MP3" || CurrentDevice.BaseFileExt.ToUpperInvariant() == ".WAV")
                    return false;

                return true;
            }
        }

        public Visibility VideoBlockVisibility
        {
            get
            {
                return IsEnabledVideoBlock ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #region VideoLists
        /// <summary>
        /// The option lists come from static collections on the option types, so each expander
        /// exposes the same lists.
        /// </summary>
        public ReadOnlyCollection<VideoEncoder> VideoCodecs
        {
            get
            {
                return VideoEncoder.VideoEncoders;
            }
        }

        public ReadOnlyCollection<VideoFrameRate> VideoFrameRates
        {
            get
            {
                return VideoFrameRate.VideoFrameRates;
            }
        }

        public ReadOnlyCollection<VideoBitrate> VideoBitrates
        {
            get
            {
                return VideoBitrate.VideoBitrates;
            }
        }
        #endregion

        #region AudioLists
        public ReadOnlyCollection<AudioEncoder> AudioCodecs
        {
            get
            {
                return AudioEncoder.AudioEncoders;
            }
        }

        public ReadOnlyCollection<AudioChannel> AudioChannels
        {
            get
            {
                return AudioChannel.AudioChannels;
            }
        }

        public ReadOnlyCollection<AudioSampleRate> AudioSampleRates
        {
            get
            {
                return AudioSampleRate.AudioSampleRates;
            }
        }

        public ReadOnlyCollection<AudioBitrate> AudioBitrates
        {
            get
            {
                return AudioBitrate.AudioBitrates;
            }
        }
        #endregion
        #endregion

        #region FormatSetting

        #region VideoSettings
        /// <summary>
        /// Each Selected* property follows one pattern: the getter returns null without a format
        /// item, and the setter writes only when there is an item and the value differs, then
        /// notifies. Because the value lives on the item, switching items changes what these return
        /// without any setter running.
        /// </summary>
        public VideoEncoder SelectedVideoCodec
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return null;
                // CustomVideoCodec replaces a null with the Auto encoder, so with a format item
                // selected this never returns null; the other Selected* getters rely on the same
                // fallback.
                return CurrentDeviceItem.CustomVideoCodec;
            }
            set
            {
                if (CurrentDeviceItem == null || CurrentDeviceItem.CustomVideoCodec == value) return;

                CurrentDeviceItem.CustomVideoCodec = value;
                OnPropertyChanged("SelectedVideoCodec");
            }
        }

        public VideoFrameRate SelectedVideoFrameRate
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return null;
                return CurrentDeviceItem.CustomVideoFrameRate;
            }
            set
            {
                if (CurrentDeviceItem == null || CurrentDeviceItem.CustomVideoFrameRate == value)
                    return;

                CurrentDeviceItem.CustomVideoFrameRate = value;
                OnPropertyChanged("SelectedVideoFrameRate");
            }
        }

        public VideoBitrate SelectedVideoBitrate
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return null;
                return CurrentDeviceItem.CustomVideoBitrate;
            }
            set
            {
                if (CurrentDeviceItem == null || CurrentDeviceItem.CustomVideoBitrate == value)
                    return;

                CurrentDeviceItem.CustomVideoBitrate = value;
                OnPropertyChanged("SelectedVideoBitrate");
            }
        }
        #endregion

        #region AudioSettings
        public AudioEncoder SelectedAudioCodec
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return null;
                return CurrentDeviceItem.CustomAudioEncoder;
            }
            set
            {
                if (CurrentDeviceItem == null || CurrentDeviceItem.CustomAudioEncoder == value)
                    return;

                CurrentDeviceItem.CustomAudioEncoder = value;
                OnPropertyChanged("SelectedAudioCodec");
            }
        }

        public AudioSampleRate SelectedAudioSampleRate
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return null;
                return CurrentDeviceItem.CustomAudioSampleRate;
            }
            set
            {
                if (CurrentDeviceItem == null || CurrentDeviceItem.CustomAudioSampleRate == value)
                    return;

                CurrentDeviceItem.CustomAudioSampleRate = value;
                OnPropertyChanged("SelectedAudioSampleRate");
            }
        }

        public AudioBitrate SelectedAudioBitrate
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return null;
                return CurrentDeviceItem.CustomAudioBitrate;
            }
            set
            {
                if (CurrentDeviceItem == null || CurrentDeviceItem.CustomAudioBitrate == value)
                    return;

                CurrentDeviceItem.CustomAudioBitrate = value;
                OnPropertyChanged("SelectedAudioBitrate");
            }
        }

        public AudioChannel SelectedAudioChannel
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return null;
                return CurrentDeviceItem.CustomAudioChannel;
            }
            set
            {
                if (CurrentDeviceItem == null || CurrentDeviceItem.CustomAudioChannel == value)
                    return;

                CurrentDeviceItem.CustomAudioChannel = value;
                OnPropertyChanged("SelectedAudioChannel");
            }
        }
        #endregion

        #region AudioAndVideoSettings

        /// <summary>
        /// AudioWithSound and AudioWithoutSound mirror the item's IsCustomAudioWithSound as
        /// opposites. Both read false when no format item is selected, the only case where they are
        /// not opposites.
        /// </summary>
        public bool AudioWithSound
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return false;
                return CurrentDeviceItem.IsCustomAudioWithSound;
            }
            set { SetAudioWithSound(value); }
        }

        public bool AudioWithoutSound
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return false;
                return !CurrentDeviceItem.IsCustomAudioWithSound;
            }
            // Setting this to true stores false on the item, and setting it to false stores true.
            set { SetAudioWithSound(!value); }
        }

        /// <summary>
        /// Shared by both sound setters. It notifies both names because one change flips both,
        /// along with the audio visibility, height and clip rectangle, which depend on the sound
        /// choice.
        /// </summary>
        private void SetAudioWithSound(bool value)
        {
            if (CurrentDeviceItem == null || CurrentDeviceItem.IsCustomAudioWithSound == value)
                return;


            CurrentDeviceItem.IsCustomAudioWithSound = value;
            OnPropertyChanged("AudioWithSound");
            OnPropertyChanged("AudioWithoutSound");
            OnPropertyChanged("AudioSettingsVisibility");
            OnPropertyChanged("FormDeviceExpanderHeight");
            OnPropertyChanged("FormDeviceExpanderClipRectangle");
            OnPropertyChanged("VideoBlockVisibility");
        }
        #endregion

        #endregion

        #region CustomSettings
        public bool IsCustomSettings
        {
            get
            {
                return _isCustomSettings;
            }
            // Changing the flag swaps the pair of heights used by FormDeviceExpanderHeight, so the
            // height and clip rectangle are notified with it.
            set
            {
                if (_isCustomSettings == value)
                    return;

                _isCustomSettings = value;
                OnPropertyChanged("IsCustomSettings");
                OnPropertyChanged("VisibilityCustomSetting");
                OnPropertyChanged("FormDeviceExpanderHeight");
                OnPropertyChanged("FormDeviceExpanderClipRectangle");
                OnPropertyChanged("VideoBlockVisibility");
            }
        }

        public int FrameSizeWidth
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return 0;
                return CurrentDeviceItem.CustomFrameSizeWidth;
            }
            set
            {
                if (CurrentDeviceItem == null || CurrentDeviceItem.CustomFrameSizeWidth == value)
                    return;

                // When the current item is not the custom-frame item, the selection first moves to
                // that item and the old item's size is copied over; CurrentDeviceItem then points
                // at the custom item, so the new width lands there. Example: from an item sized
                // 1280x720, entering width 1024 leaves the custom item at 1024x720 and the earlier
                // item unchanged.
                if (CurrentDeviceItem.Name != Properties.Resources.FormatSettingsCustomFrame)
                    SetCustomDeviceItem();
                CurrentDeviceItem.CustomFrameSizeWidth = value;
                OnPropertyChanged("FrameSizeWidth");

            }
        }

        public int FrameSizeHeight
        {
            get
            {
                if (CurrentDeviceItem == null)
                    return 0;
                return CurrentDeviceItem.CustomFrameSizeHeight;
            }
            set
            {
                if (CurrentDeviceItem == null || CurrentDeviceItem.CustomFrameSizeHeight == value)
                    return;

                // Same switch as for the width. It runs before the write, so the height is stored
                // on the custom-frame item.
                if (CurrentDeviceItem.Name != Properties.Resources.FormatSettingsCustomFrame)
                    SetCustomDeviceItem();
                CurrentDeviceItem.CustomFrameSizeHeight = value;
                OnPropertyChanged("FrameSizeHeight");
            }
        }


        #endregion

        #region Visibility

        public Visibility VisibilityCustomSetting
        {
            get
            {
                //показывать всегда, т.к. оно нужно точно.
                return Visibility.Visible;
            }
        }

        public System.Windows.Visibility AudioSettingsVisibility
        {
            get
            {
                // Audio controls collapse when sound is off, and also when no format item is
                // selected, because AudioWithSound is then false.
                return AudioWithSound ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion

        /// <summary>
        /// Any change of selection, including the one made by SetCustomDeviceItem, re-reads every
        /// bound value from the newly selected item; both arguments are ignored.
        /// </summary>
        protected override void SelectedDeviceItemChanged(DeviceItemBase deviceItemNew, DeviceItemBase deviceItemOld)
        {
            RefreshExpandedData();
        }

        /// <summary>
        /// переходим на кастом устройство, при этом сохраняем значения фрейма.
        /// </summary>
        private void SetCustomDeviceItem()
        {
            // The custom-frame item is found by its resource name, and SingleOrDefault throws if
            // two items share that name. The previous item is captured before the switch because
            // CurrentDeviceItem follows the selection.
            DeviceItemBase customDevice = DeviceItems.SingleOrDefault(x => x.Name == Properties.Resources.FormatSettingsCustomFrame);
            DeviceItemBase oldDeviceItem = CurrentDeviceItem;

            // This goes through the base setter, which updates DeviceManager and calls
            // SelectedDeviceItemChanged. Data is therefore refreshed once here and again after the
            // sizes are copied.
            SelectedDeviceItemInExpander = DeviceItems.SingleOrDefault(x => x.Name == Properties.Resources.FormatSettingsCustomFrame);

            DeviceItemFormat itemFormatCustom = customDevice as DeviceItemFormat;
            // The old item's Width and Height are copied, not its CustomFrameSize values. Writing
            // through the CustomFrameSize setters also updates DeviceItemFormat's static last
            // width and height.
            itemFormatCustom.CustomFrameSizeHeight = oldDeviceItem.Height;
            itemFormatCustom.CustomFrameSizeWidth = oldDeviceItem.Width;
            RefreshExpandedData();
        }

        /// <summary>
        /// Raises change notices for every property bound to the selected item, and for the derived
        /// visibility, height, clip rectangle and size-edit flag. It changes no state, so repeated
        /// calls only repeat the notices.
        /// </summary>
        protected override void RefreshExpandedData()
        {
            OnPropertyChanged("VisibilityCustomSetting");

            OnPropertyChanged("SelectedVideoCodec");
            OnPropertyChanged("SelectedVideoFrameRate");
            OnPropertyChanged("SelectedVideoBitrate");
            //audio
            OnPropertyChanged("AudioWithSound");
            OnPropertyChanged("AudioWithoutSound");
            OnPropertyChanged("SelectedAudioCodec");
            OnPropertyChanged("SelectedAudioSampleRate");
            OnPropertyChanged("SelectedAudioBitrate");
            OnPropertyChanged("SelectedAudioChannel");
            //frame
            OnPropertyChanged("FrameSizeWidth");
            OnPropertyChanged("FrameSizeHeight");

            OnPropertyChanged("AudioSettingsVisibility");
            OnPropertyChanged("FormDeviceExpanderHeight");
            OnPropertyChanged("FormDeviceExpanderClipRectangle");
            OnPropertyChanged("SizeChangeEnabled");
            OnPropertyChanged("VideoBlockVisibility");
        }
    }
}
