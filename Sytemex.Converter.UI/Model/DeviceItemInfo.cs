/*
 * Describes one output variant of a device as a list of string settings, serialized through the
 * private array. AddSetting grows that array by copying it, GetSettings finds a setting by name
 * regardless of case, and GetDeviceItemInfoByFrameSize builds an item holding only size settings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace Sytemex.Converter.UI.Model
{
	[DataContract(Name = "DeviceItem")]
	public class DeviceItemInfo
	{
		[DataMember(Name = "Settings")]
		private DeviceSetting[] _settings;

		[DataMember(Name = "ItemName")]
		public string DeviceItemName { get; set; }

		[DataMember(Name = "ImageName")]
		public string ImageName { get; set; }

		public ReadOnlyCollection<DeviceSetting> Settings
		{
			// Each call returns a new read-only wrapper over the live array, and the array must
			// not be null, because ReadOnlyCollection rejects a null list.
			get { return new ReadOnlyCollection<DeviceSetting>(_settings); }
		}

		public void AddSetting(DeviceSetting setting)
		{
			List<DeviceSetting> lstSettings = new List<DeviceSetting>();
			if (_settings != null)
				lstSettings.AddRange(_settings);
			lstSettings.Add(setting);
			_settings = lstSettings.ToArray();
		}

		public DeviceSetting GetSettings(string settingName)
		{
			string sn = settingName.ToUpper();
			foreach (DeviceSetting setting in Settings)
			{
				// Names are compared after ToUpper, so 'size' finds 'Size'. When names repeat, the
				// setting added earliest wins.
				if (setting.Name.ToUpper() == sn) return setting;
			}
			return null;
		}

		public string PathItemImage { get; set; }

		/// <summary>
		/// Получить информацию устройства по размеру кадра
		/// </summary>
		internal static DeviceItemInfo GetDeviceItemInfoByFrameSize(FrameSize frameSize)
		{
			DeviceItemInfo diInfo = new DeviceItemInfo();
			// For a 1280 by 720 frame this adds Size '1280x720', SizeWidth '1280' and SizeHeight
			// '720'.
			diInfo.AddSetting(new DeviceSetting("Size", frameSize.ToString()));
			diInfo.AddSetting(new DeviceSetting("SizeWidth", frameSize.Width.ToString()));
			diInfo.AddSetting(new DeviceSetting("SizeHeight", frameSize.Height.ToString()));
			return diInfo;
		}
	}
}
