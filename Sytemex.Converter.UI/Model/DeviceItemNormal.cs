/*
 * Turns one DeviceItemInfo into conversion parameters. The constructor stores the info and the
 * parent device, then Initialize copies the name, frame size, formats, file extension and the
 * bitrates for the selected quality into the base item's properties. Each bitrate tier is parsed
 * from its setting on first read and then cached.
 */
using System;
using System.IO;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
	public class DeviceItemNormal : DeviceItemBase
	{
		/// <summary>
		/// Битрейт звука высокий
		/// </summary>
		private Nullable<int> _itemAudioBitrateHigh;
		/// <summary>
		/// Битрейт звука нормальный
		/// </summary>
		private Nullable<int> _itemAudioBitrateNormal;
		/// <summary>
		/// Битрейт звука низкий
		/// </summary>
		private Nullable<int> _itemAudioBitrateLow;
		/// <summary>
		/// Битрейт видео высокий
		/// </summary>
		private Nullable<int> _itemVideoBitrateHigh;
		/// <summary>
		/// Битрейт видео нормальный
		/// </summary>
		private Nullable<int> _itemVideoBitrateNormal;
		/// <summary>
		/// Битрейт видео низкий
		/// </summary>
		private Nullable<int> _itemVideoBitrateLow;

		public DeviceItemNormal()
			: base()
		{
		}

		public DeviceItemNormal(DeviceItemInfo deviceItemInfo, Device parentDevice)
		{
			// Both fields are set before Initialize runs, because it reads _deviceItemInfo through
			// GetName and the setting lookups.
			_deviceItemInfo = deviceItemInfo;
			_parentDevice = parentDevice;
			DeviceManager.Instance.LoadDeviceItemImagePath(this, deviceItemInfo);
			Initialize();
		}

		private string GetName()
		{
			if (_deviceItemInfo == null)
				return "Item name N/A";
			else
				return _deviceItemInfo.DeviceItemName;
		}

		private string GetSize()
		{
			return GetSettingItemOrNA("Size");
		}

		private int GetHeight()
		{
			string sHeight = GetSettingItem("SizeHeight");
			// A missing, empty or non-numeric height gives 0. For example, '720' gives 720 and
			// '72O' gives 0.
			if (String.IsNullOrEmpty(sHeight))
				return 0;
			else
			{
				int iHeight;
				if (Int32.TryParse(sHeight, out iHeight))
					return iHeight;
				else
					return 0;
			}
		}

		private int GetWidth()
		{
			string sWidth = GetSettingItem("SizeWidth");
			if (String.IsNullOrEmpty(sWidth))
				return 0;
			else
			{
				int iWidth;
				if (Int32.TryParse(sWidth, out iWidth))
					return iWidth;
				else
					return 0;
			}
		}

		private string GetVideoFormat()
		{
			return GetSettingItemOrNA("Video");
		}

		internal static readonly string FileExtDefault = ".ipod";

		private string GetFileExtension()
		{
			// When the FileExtention setting is absent or empty, the extension is FileExtDefault,
			// '.ipod'.
			string fe = GetSettingItem("FileExtention");
			if (String.IsNullOrEmpty(fe))
				return FileExtDefault;
			else
				return fe;
		}

		private string GetAudioFormat()
		{
			return GetSettingItemOrNA("Audio");
		}

		#region Bitrate

		private int GetAudioBitrate()
		{
			// SelectedQuality 1 picks the low tier and 2 the normal tier. Any other value, such as
			// 0 or 3, falls through to high.
			if (SelectedQuality == 1)
				return AudioBitrateLow;
			else if (SelectedQuality == 2)
				return AudioBitrateNormal;
			
			return AudioBitrateHigh;
		}

		private int GetVideoBitrate()
		{
			if (SelectedQuality == 1)
				return VideoBitrateLow;
			else if (SelectedQuality == 2)
				return VideoBitrateNormal;

			return VideoBitrateHigh;
		}
		
		public int AudioBitrateHigh
		{
			get
			{
				// GetFromSettingBitrate returns 0 rather than null, so a missing setting is cached
				// as 0 and looked up only once.
				if (!_itemAudioBitrateHigh.HasValue)
					_itemAudioBitrateHigh = GetFromSettingBitrate("AudioBitratesHigh");
				return _itemAudioBitrateHigh.Value;
			}
		}

		public int AudioBitrateNormal
		{
			get
			{
				if (!_itemAudioBitrateNormal.HasValue)
					_itemAudioBitrateNormal = GetFromSettingBitrate("AudioBitratesNormal");
				return _itemAudioBitrateNormal.Value;
			}
		}

		public int AudioBitrateLow
		{
			get
			{
				if (!_itemAudioBitrateLow.HasValue)
					_itemAudioBitrateLow = GetFromSettingBitrate("AudioBitratesLow");
				return _itemAudioBitrateLow.Value;
			}
		}

		public int VideoBitrateHigh
		{
			get
			{
				if (!_itemVideoBitrateHigh.HasValue)
					_itemVideoBitrateHigh = GetFromSettingBitrate("VideoBitratesHigh");
				return _itemVideoBitrateHigh.Value;
			}
		}

		public int VideoBitrateNormal
		{
			get
			{
				if (!_itemVideoBitrateNormal.HasValue)
					_itemVideoBitrateNormal = GetFromSettingBitrate("VideoBitratesNormal");
				return _itemVideoBitrateNormal.Value;
			}
		}

		public int VideoBitrateLow
		{
			get
			{
				if (!_itemVideoBitrateLow.HasValue)
					_itemVideoBitrateLow = GetFromSettingBitrate("VideoBitratesLow");
				return _itemVideoBitrateLow.Value;
			}
		}

		/// <summary>
		/// Получить битрейт по наименованию параметра
		/// </summary>
		/// <param name="settingName">Наименование параметра</param>
		/// <returns>Значение битрейта, если параметр найден,
		/// в противном случае - 0</returns>
		private int GetFromSettingBitrate(string settingName)
		{
			// Every failure gives 0: no item info, no setting with this name, an empty value, or a
			// value that Convert.ToInt32 rejects, which is logged first. For example, '128' gives
			// 128, while '128k' is logged and gives 0.
			if (_deviceItemInfo == null)
				return 0;
			DeviceSetting ds = _deviceItemInfo.GetSettings(settingName);
			if (ds == null)
				return 0;
			else
			{
				try
				{
					string sIntVal = ds.Value;
					if (String.IsNullOrEmpty(sIntVal))
						return 0;
					return Convert.ToInt32(sIntVal);
				}
				catch (Exception ex)
				{
					Logger.WriteError("DeviceItem.GetFromSettingBitrate()", string.Format("Ошибка при получении значения для параметра '{0}' устройства '{1}'", settingName, Name), ex);
					return 0;
				}
			}
		}

		#endregion

		public override string ToString()
		{
			// Joins Name and Size; for example, 'Item' and '640x480' give 'Item (640x480)'.
			return Name + " (" + Size + ")";
		}

		public override void Initialize()
		{
			// Name is set first, so any error logged while the bitrates below are parsed includes
			// the item name.
			Name = GetName();
			Size = GetSize();
			Width = GetWidth();
			Height = GetHeight();
			VideoFormat = GetVideoFormat();			
			AudioFormat = GetAudioFormat();
			FileExtension = GetFileExtension();
			// The tier follows SelectedQuality at the moment Initialize runs. Calling Initialize
			// again after a quality change picks another cached tier without parsing again.
			AudioBitrate = GetAudioBitrate();
			VideoBitrate = GetVideoBitrate();
			VideoCodec = string.Empty;
			AudioCodec = string.Empty;
			FrameRate = -1;
			HasSound = true;
			SampleRate = -1;
			AudioChannels = -1;
		}

		#region Изображения

		public override void GetImage()
		{
			SetButtonImage();
		}

		private void SetButtonImage()
		{
			// Without item info, the image is an empty BitmapImage with no source.
			if (_deviceItemInfo == null)
			{
				_itemImage = new System.Windows.Media.Imaging.BitmapImage();
				return;
			}

			Uri iconUri = null;
			if (!String.IsNullOrEmpty(_deviceItemInfo.PathItemImage))
			{
				// The path is used only if it names an existing file; otherwise, as with an empty
				// path, the bundled relative icon is loaded.
				if (File.Exists(_deviceItemInfo.PathItemImage))
					iconUri = new Uri(_deviceItemInfo.PathItemImage, UriKind.Absolute);
			}
			if (iconUri == null)
				iconUri = new Uri(@"../Resources/Images/ico_iphone4.png", UriKind.Relative);

			_itemImage = new System.Windows.Media.Imaging.BitmapImage();
			_itemImage.BeginInit();
			_itemImage.UriSource = iconUri;
			_itemImage.EndInit();
		}

		#endregion
	}
}
