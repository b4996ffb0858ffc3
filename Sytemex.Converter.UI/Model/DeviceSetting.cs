/*
 * A serializable pair of name and value strings, describing one setting of a device item.
 */
using System;
using System.Runtime.Serialization;

namespace Sytemex.Converter.UI.Model
{
	[DataContract]
	public class DeviceSetting
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Value { get; set; }

		public DeviceSetting()
		{ }

		public DeviceSetting(string name, string value)
		{
			Name = name;
			Value = value;
		}
	}
}
