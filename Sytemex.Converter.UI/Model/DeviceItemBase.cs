/*
 * Common shape of a device item: descriptive properties for size, codecs, bitrates and sound, an
 * image fetched on demand, and read-through access to the parent device's audio extension and
 * quality. Subclasses set _parentDevice and _deviceItemInfo and implement Initialize and GetImage.
 * Equality, hashing and text all use Name, so items with the same name count as equal.
 */
using System;
using System.Windows.Media.Imaging;

namespace Sytemex.Converter.UI.Model
{
    public abstract class DeviceItemBase
    {
        protected BitmapImage _itemImage;
        protected Device _parentDevice;
        protected DeviceItemInfo _deviceItemInfo;

        #region Info Property
        public virtual string Name { get; set; }
        public virtual string Size { get; set; }
        public virtual int Width { get; set; }
        public virtual int Height { get; set; }
        public virtual string VideoFormat { get; set; }
        public virtual string AudioFormat { get; set; }
        public virtual string FileExtension { get; set; }
        public virtual int AudioBitrate { get; set; }
        public virtual int VideoBitrate { get; set; }
        public virtual string VideoCodec { get; set; }
        public virtual string AudioCodec { get; set; }
        public virtual int FrameRate { get; set; }
        public virtual bool HasSound { get; set; }
        public virtual double SampleRate { get; set; }
        public virtual int AudioChannels { get; set; }
        #endregion

        internal Device ParentDevice
        {
            get { return _parentDevice; }
        }

        public System.Windows.Media.Imaging.BitmapImage ItemImage
        {
            get
            {
                // The image is fetched on first read. If GetImage leaves it null, as the empty
                // DeviceItemFormat.GetImage does, each read calls GetImage again and returns null.
                if (_itemImage == null) GetImage();
                return _itemImage;
            }
        }

        public abstract void GetImage();

        public string AudioExtension
        {
            get
            {
                // This and SelectedQuality read the parent device, so a subclass must have set
                // _parentDevice before either is read.
                return _parentDevice.AudioExtension;
            }
        }

        public int SelectedQuality
        {
            get
            {
                return _parentDevice.SelectedQuality;
            }
        }
        public abstract void Initialize();

        /// <summary>
        /// The same reference is equal; otherwise any DeviceItemBase, of any subclass, with the
        /// same Name is equal, including two items whose names are both null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            DeviceItemBase other = obj as DeviceItemBase;

            if (other == null)
                return false;


            return Name == other.Name;
        }

        /// <summary>
        /// Consistent with Equals: a null name hashes to 0, otherwise the name's own hash is used.
        /// </summary>
        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        protected string GetSettingItem(string itemName)
        {
            // Returns an empty string when there is no item info or no setting of that name.
            if (_deviceItemInfo == null) return string.Empty;
            DeviceSetting item = _deviceItemInfo.GetSettings(itemName);
            if (item == null) return string.Empty;

            return item.Value;
        }

        protected string GetSettingItemOrNA(string itemName)
        {
            string itemValue = GetSettingItem(itemName);
            // Missing, null and empty values all come back as "N/A".
            if (String.IsNullOrEmpty(itemValue)) return "N/A";

            return itemValue;
        }
    }
}
