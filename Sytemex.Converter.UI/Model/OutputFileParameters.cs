/*
 * Holds the settings chosen for one output file and turns them into concrete values: bitrates
 * resolved against the source stream, a file extension derived from the output type, and a full
 * output path. The constructor resets every property to its matching *_DEFAULT field, and the
 * negative values -1 and -2 mark "original" and "auto" bitrate choices. GetOutputVideoFileName
 * reads the cached OutputFileExtention. It then either joins OutputFolder with SimpleFileName or
 * calls GenerateOutputFileName, which appends a device tag and probes the disk so an existing file
 * is not overwritten.
 */
using System.IO;
using CAVEditLib;
using Sytemex.Converter.UI.Properties;

namespace Sytemex.Converter.UI.Model
{ 
	class OutputFileParameters
	{
		internal bool IsCustom { get; set; }

		internal bool IsNoAudio { get; set; }

		/// <summary>
		/// Holds a device format key such as ".psp" or ".ipod", which is not always a real
		/// extension; GetOutputFileExtention maps it to one.
		/// </summary>
		internal string OutputFileType 
        {
            get
            {
                return _outputFileType;
            }
            set
            {
                _outputFileType = value;
            }
        }

		internal int AudioVolume { get; set; }

		internal int VideoBitrate { get; set; }

		internal int AudioBitrate { get; set; }

		internal string VideoEncoder { get; set; }

		internal string AudioEncoder { get; set; }

		internal FrameSize FrameSize { get; set; }

		internal FrameSize FrameSizeRecommended { get; set; }

		internal string OutputFolder { get; set; }

		internal string VideoName { get; set; }

		internal long TimeLength { get; set; }

		internal long TimeStart { get; set; }

		internal string SimpleFileName { get; set; }

		internal string DeviceName { get; set; }

		internal bool IsUseMp4Extension { get; set; }

		internal string OutputFileFullName { get; set; }

		internal int AudioChannels { get; set; }

		internal int AudioSampleRate { get; set; }

		internal int? FrameRate { get; set; }

		internal COptionTargetType TargetType { get; set; }

		internal int QualityScale { get; set; }

		internal string OutputFileSuffix { get; set; }

		internal bool ShouldRescale { get; set; }

		private string _outputFileType;
		/// <summary>
		/// Cache for OutputFileExtention; the empty string means it has not been computed yet.
		/// </summary>
		private string _outputFileExtention = "";
		/// <summary>
		/// Searched with IndexOf, so ".vcd", ".svcd" and ".dvd" all match as substrings.
		/// </summary>
		private static string VIDEO_FILTER_DVD = ".vcd.svcd.dvd";

		/// <summary>
		/// Stored in AudioBitrate and VideoBitrate as markers; GetAudioBitrate and GetVideoBitrate
		/// resolve them against the source bitrate.
		/// </summary>
		internal static readonly int AUDIO_BITRATE_ORIGINAL = -1;
		internal static readonly int AUDIO_BITRATE_AUTO = -2;

		internal static readonly int VIDEO_BITRATE_ORIGINAL = -1;
		internal static readonly int VIDEO_BITRATE_AUTO = -2;

		internal static readonly string OUTPUT_FILE_TYPE_DEFAULT = null;
		internal static readonly bool IS_CUSTOM_DEFAULT = false;
		internal static readonly bool IS_NO_AUDIO_DEFAULT = false;
		internal static readonly int AUDIO_VOLUME_DEFAULT = 255;
		internal static readonly int VIDEO_BITRATE_DEFAULT = -1;
		internal static readonly int AUDIO_BITRATE_DEFAULT = -1;
		internal static readonly string VIDEO_ENCODER_DEFAULT = null;
		internal static readonly string AUDIO_ENCODER_DEFAULT = null;
		internal static readonly FrameSize FRAME_SIZE_DEFAULT = null;
		internal static readonly FrameSize FRAME_SIZE_RECOMMENDED_DEFAULT = null;
		internal static readonly string OUTPUT_FOLDER_DEFAULT = "";
		internal static readonly string VIDEO_NAME_DEFAULT = "";
		internal static readonly long TIME_LENGTH_DEFAULT = long.MinValue;
		internal static readonly long TIME_START_DEFAULT = long.MinValue;
		internal static readonly string SIMPLE_FILENAME_DEFAULT = "";
		internal static readonly string DEVICE_NAME_DEFAULT = "";
		internal static readonly bool IS_USE_MP4_EXTENSION_DEFAULT = false;
		internal static readonly string OUTPUT_FILE_FULLNAME_DEFAULT = "";
		internal static readonly int AUDIO_CHANNELS_DEFAULT = -1;
		internal static readonly int AUDIO_SAMPLERATE_DEFAULT = -1;
		internal static readonly int? FRAME_RATE_DEFAULT = null;
		internal static readonly COptionTargetType TARGET_TYPE_DEFAULT = COptionTargetType.cttIgnore;
		internal static readonly int QUALITY_SCALE_DEFAULT = 31;
		internal static readonly string OUTPUT_FILE_SUFFIX_DEFAULT = "";
		internal static readonly bool SHOULD_RESCALE_DEFAULT = true;
		/// <summary>
		/// A fresh instance keeps audio, uses volume 255 and quality scale 31, rescales the frame,
		/// and picks no custom codecs.
		/// </summary>
		internal OutputFileParameters()
		{
			IsNoAudio = OutputFileParameters.IS_NO_AUDIO_DEFAULT;
			this.AudioBitrate =  OutputFileParameters.AUDIO_BITRATE_DEFAULT;
			AudioChannels = OutputFileParameters.AUDIO_CHANNELS_DEFAULT;
			this.AudioEncoder = OutputFileParameters.AUDIO_ENCODER_DEFAULT;
			this.AudioSampleRate = OutputFileParameters.AUDIO_SAMPLERATE_DEFAULT;
			AudioVolume = OutputFileParameters.AUDIO_VOLUME_DEFAULT;
			DeviceName = OutputFileParameters.DEVICE_NAME_DEFAULT; 
	        FrameRate = OutputFileParameters.FRAME_RATE_DEFAULT;
			this.FrameSize = OutputFileParameters.FRAME_SIZE_DEFAULT;
			FrameSizeRecommended = OutputFileParameters.FRAME_SIZE_RECOMMENDED_DEFAULT;
			IsCustom = OutputFileParameters.IS_CUSTOM_DEFAULT;
			IsUseMp4Extension = OutputFileParameters.IS_USE_MP4_EXTENSION_DEFAULT;
			OutputFileFullName = OutputFileParameters.OUTPUT_FILE_FULLNAME_DEFAULT;
			OutputFileSuffix = OutputFileParameters.OUTPUT_FILE_SUFFIX_DEFAULT;
			OutputFileType = OutputFileParameters.OUTPUT_FILE_TYPE_DEFAULT;
			OutputFolder = OutputFileParameters.OUTPUT_FOLDER_DEFAULT;
			QualityScale = OutputFileParameters.QUALITY_SCALE_DEFAULT;
			ShouldRescale = OutputFileParameters.SHOULD_RESCALE_DEFAULT;
			SimpleFileName = OutputFileParameters.SIMPLE_FILENAME_DEFAULT;
			TargetType = OutputFileParameters.TARGET_TYPE_DEFAULT;
			TimeLength = OutputFileParameters.TIME_LENGTH_DEFAULT;
			TimeStart = OutputFileParameters.TIME_START_DEFAULT;
			this.VideoBitrate = OutputFileParameters.VIDEO_BITRATE_DEFAULT;
			this.VideoEncoder = OutputFileParameters.VIDEO_ENCODER_DEFAULT;
			VideoName = OutputFileParameters.VIDEO_NAME_DEFAULT;
		}
		/// <summary>
		/// ORIGINAL returns originalVideoBitrate. AUTO, zero, or any request not below the source
		/// all give VIDEO_BITRATE_DEFAULT (-1). Otherwise the requested value is returned. Example:
		/// 500000 against an 800000 source gives 500000, while 1000000 against the same source
		/// gives -1.
		/// </summary>
		internal int GetVideoBitrate(int originalVideoBitrate)
		{
			if (this.VideoBitrate == VIDEO_BITRATE_ORIGINAL)
				return originalVideoBitrate;
			else if (this.VideoBitrate == VIDEO_BITRATE_AUTO || this.VideoBitrate == 0 || this.VideoBitrate >= originalVideoBitrate)
				return OutputFileParameters.VIDEO_BITRATE_DEFAULT;
			else return this.VideoBitrate;
		}

		/// <summary>
		/// Audio falls back only when the request is strictly above the source: 128000 against a
		/// 96000 source gives -1, while 128000 against a 128000 source keeps 128000.
		/// </summary>
		internal int GetAudioBitrate(int originalAudioBitrate)
		{
			if (this.AudioBitrate == AUDIO_BITRATE_ORIGINAL)
				return originalAudioBitrate;
			else if (this.AudioBitrate == AUDIO_BITRATE_AUTO || this.AudioBitrate == 0 || originalAudioBitrate < this.AudioBitrate)
				return OutputFileParameters.AUDIO_BITRATE_DEFAULT;
			else return this.AudioBitrate;
		}
		/// <summary>
		/// Computed from OutputFileType on first read and then cached, so a later change of
		/// OutputFileType does not alter a non-empty cached value.
		/// </summary>
		internal string OutputFileExtention
        {
			get
			{
				if (_outputFileExtention == "")
					_outputFileExtention = GetOutputFileExtention(OutputFileType);
				return _outputFileExtention;
			}
        }

		// строим имя файла для результирующего файла на основе выставленных параметров
		private static string GetOutputFileExtention(string fileExt)
		{
			// Device keys that are not real extensions are mapped first, e.g. ".psp" becomes
			// "_psp.mp4" and ".rm20" becomes "_rv20.rm"; any other key passes through unchanged.
			if (fileExt == ".psp")
				fileExt = "_psp.mp4";
			else if (fileExt == ".ipod" || fileExt == ".ipodmpeg")
				fileExt = ".mp4";
			else if (fileExt == ".rm10")
				fileExt = "_rv10.rm";
			else if (fileExt == ".rm20")
				fileExt = "_rv20.rm";

			// Disc formats become a tag plus ".mpg": ".dvd" turns into "_dvd" and then "_dvd.mpg".
			if (!string.IsNullOrEmpty(fileExt) && VIDEO_FILTER_DVD.IndexOf(fileExt) >= 0)
			{
				fileExt = "_" + fileExt.Substring(1);
				fileExt += ".mpg";
			}

			return fileExt;
		}

		internal bool IsAudioOnly
        {
			get
			{
				// Only ".mp3" and ".wav", compared case-insensitively, count as audio-only;
				// SetVideoParameters skips all video settings for them.
				return OutputFileType.ToUpperInvariant() == ".MP3" || OutputFileType.ToUpperInvariant() == ".WAV";
			}
		}

		// строим полное имя для результирующего файла на основе выставленных выше параметров
		internal string GetOutputVideoFileName()
		{
			string fileExt = OutputFileExtention;
			string outputFileName;
			// With no fixed SimpleFileName, the name comes from the input name plus a device tag.
			// Example: DeviceName "My Player", no suffix and extension ".mp4" give the tag
			// "_My_Player_.mp4".
			if (string.IsNullOrEmpty(this.SimpleFileName))
			{
				string outputFileExtTmp;
				if (!string.IsNullOrEmpty(this.OutputFileSuffix))
					outputFileExtTmp = "_" + DeviceName.Replace(' ', '_') + "_" + this.OutputFileSuffix + "_" + fileExt;
				else
					outputFileExtTmp = "_" + DeviceName.Replace(' ', '_') + "_" + fileExt;

				outputFileName = OutputFileParameters.GenerateOutputFileName(this.OutputFolder, this.VideoName, outputFileExtTmp);
			}
			else
				outputFileName = this.OutputFolder + "\\" + this.SimpleFileName;

			// Replaces the file's extension with ".mp4", so "clip_dvd.mpg" becomes "clip_dvd.mp4";
			// a name without one gets ".mp4" added.
			if (this.IsUseMp4Extension)
				outputFileName = Path.ChangeExtension(outputFileName, ".mp4");
			return outputFileName;
		}
		/// <summary>
		/// Strips the folder and the last extension from inputFileName, joins the rest to
		/// outputFolder and appends fileExtTmp. If that file exists, it counts up from 1 until a
		/// free "_(new_N)" name is found.
		/// </summary>
		internal static string GenerateOutputFileName(string outputFolder, string inputFileName, string fileExtTmp)
		{
			var name = inputFileName;

			int position = name.LastIndexOf('\\');
			// The test is > 0 rather than >= 0, so a separator or dot at position 0 stays part of
			// the name.
			if (position > 0)
				name = name.Substring(position + 1);

			string result;
			position = name.LastIndexOf('.');
			if (position > 0)
				result = outputFolder + "\\" + name.Substring(0, position);
			else
				result = outputFolder + "\\" + name;

			string str = result + fileExtTmp;
			// Example: when "out\\clip_X_.mp4" is taken, the first candidate is
			// "out\\clip_(new_1)_X_.mp4". The numbered tag goes between the name and fileExtTmp.
			if (File.Exists(str))
			{
				int number = 1;
				while (File.Exists(result + "_(new_" + number + ")" + fileExtTmp))
				{
					number++;
				}
				str = result + "_(new_" + number + ")" + fileExtTmp;
			}
			return str;
		}

	}

}
