/*
 * Data contract for one device, read and written by DataContractSerializer under the element names
 * and in the order set by the DataMember attributes. The image path and folder properties have no
 * DataMember, so they are not serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Sytemex.Converter.UI.Model
{
	[DataContract(Name = "Device")]
	public class DeviceInfo
	{
		[DataMember(Name = "Name", Order = 0)]
		public string DeviceName { get; set; }

		[DataMember(Name = "Description", Order = 1)]
		public string DeviceDescription { get; set; }

		/// <summary>
		/// The serialized member is this private array; Items reads and replaces the same array, so
		/// callers share it rather than a copy.
		/// </summary>
		[DataMember(Name = "DeviceItems", Order = 2)]
		private DeviceItemInfo[] _items;

		[DataMember(Name = "BaseVideo", Order = 3)]
		public string BaseVideo { get; set; }

		[DataMember(Name = "BaseAudio", Order = 4)]
		public string BaseAudio { get; set; }

		[DataMember(Name = "BaseFileExt", Order = 5)]
		public string BaseFileExt { get; set; }

		[DataMember(Name = "AudioExtension", Order = 6)]
		public string AudioExtension { get; set; }

		public DeviceItemInfo[] Items
		{
			get { return _items; }
			set { _items = value; }
		}

		public string PathButtonImageNormal { get; set; }

		public string PathButtonImageOver { get; set; }

		public string PathButtonImagePressed { get; set; }

		public string PathButtonImage { get; set; }

		public string DeviceFolder { get; set; }
	}
}
