/*
 * Translates an OutputFileParameters instance into the converter's output and input options for
 * one conversion. SetConverter must run first: it stores the converter, whose AVPrope describes
 * the source, and derives the duration and an estimated frame count. SetOutputOptions then resets
 * the output options and fills them in a fixed order: metadata, video, audio, languages, time
 * range, extension and file name. Because of that order, later steps overwrite values set by
 * earlier ones. For non-custom output the format presets pick the codecs, while custom output
 * takes the user's encoder names.
 */
using System;
using CAVEditLib;
using Sytemex.Converter.UI.Properties;
using Sytemex.Converter.UI.Model;
using System.Windows.Forms;

namespace Sytemex.Converter.UI
{
	public class OutputVideoOptions
	{
		private const int AV_TIME_BASE = 1000000;
		private const string AUDIO_FILTER = "aac ac3 mp2 mp3 wav wma";
		private const string SAME_AS_INPUT = "<same as input>";
		private const string VIEW_ACTUAL = "Click to view current picture in actual size";
		private const int MAX_VCD_VIDEO_BITRATE = 1150000;
		private const int MAX_SVCD_VIDEO_BITRATE = 1500000;
		private const int MAX_MPEG2_VIDEO_BITRATE = 8000000;
		private const int MAX_MP4_VIDEO_BITRATE = 600000;
		private const int MAX_AVI_VIDEO_BITRATE = 8000000;
		private const int SCALE_INDEX = 4;
		private const int ROTATE_INDEX = 5;
		private const int PTS_INDEX = 6;
		private const string DEFAULT_SCALE = "320:240";
		private const string DEFAULT_ROTATE = "45";
		private const string DEFAULT_PTS = "0.5*PTS";
		
		ICAVConverter _converter = null;
		long _duration = 0L;
		int _frames = 0;
		int _videoStreamIndex = 0;
		int _audioStreamIndex = 0;
		/// <summary>
		/// Compared with the source duration so that durations the probe reports as AV_NOPTS_VALUE
		/// are skipped.
		/// </summary>
		const long AV_NOPTS_VALUE = unchecked((long)0x8000000000000000L);
		const ulong AV_NOPTS_VALUE2 = 0x8000000000000000L;

		public OutputVideoOptions()
		{
			
		}

		/// <summary>
		/// Clears the counts before binding, so a source without a duration does not keep the
		/// previous file's values.
		/// </summary>
		public void SetConverter(ICAVConverter converter)
		{
			ClearFrameView();

			_converter = converter;

			_videoStreamIndex = converter.AVPrope.FirstVideoStreamIndex;
			_audioStreamIndex = converter.AVPrope.FirstAudioStreamIndex;

			if (converter.AVPrope.FileStreamInfo.Duration != AV_NOPTS_VALUE)
				_duration = converter.AVPrope.FileStreamInfo.Duration;

			// Frame count is duration in seconds times frame rate. Example: a stream duration of
			// 10000000 at 30000/1001 gives 10 × 29.97 ≈ 299.7, rounded to 300. The den > 0 test
			// avoids dividing by zero.
			if (converter.AVPrope.VideoStreamCount > 0 && converter.AVPrope.FirstVideoStreamInfo.FrameRate.den > 0)
			{
				if (converter.AVPrope.FirstVideoStreamInfo.DurationScaled > 0)
					_frames = (int)Math.Round(converter.AVPrope.FirstVideoStreamInfo.DurationScaled / (double)AV_TIME_BASE *
											  converter.AVPrope.FirstVideoStreamInfo.FrameRate.num /
											  converter.AVPrope.FirstVideoStreamInfo.FrameRate.den);
				else if (converter.AVPrope.FileStreamInfo.Duration != AV_NOPTS_VALUE)
					_frames = (int)Math.Round(converter.AVPrope.FileStreamInfo.Duration / (double)AV_TIME_BASE *
											  converter.AVPrope.FirstVideoStreamInfo.FrameRate.num /
											  converter.AVPrope.FirstVideoStreamInfo.FrameRate.den);
			}
			else if (converter.AVPrope.FileStreamInfo.Duration != AV_NOPTS_VALUE)
				_frames = (int)Math.Round(converter.AVPrope.FileStreamInfo.Duration / (double)AV_TIME_BASE * 10.0);
		}

		private void ClearFrameView()
		{
			_duration = 0;
			_frames = 0;
		}

		/// <summary>
		/// Init runs before FileName and FileFormat are set, so earlier input settings are
		/// discarded; ForceFormat is passed on as the input format.
		/// </summary>
		public ICInputOptions InitInputOptions()
		{
			var inputOptions = _converter.InputOptions;
			inputOptions.Init();
			
			inputOptions.FileName = _converter.AVPrope.FileName;
			inputOptions.FileFormat = _converter.AVPrope.ForceFormat;
			
			return inputOptions;
		}

		/// <summary>
		/// Builds the name through GenerateOutputFileName with a "_Device_Name.ext" tag and asks
		/// for one thread more than there are processors, e.g. "thread 5" on four cores. It does
		/// not call Init on the output options.
		/// </summary>
		internal void SetOutputAudioOptions(bool isNewFolder, string outputFolder, string audioName, string deviceName, string extension)
		{
			var oOptions = _converter.OutputOptions;
			oOptions.FileName = OutputFileParameters.GenerateOutputFileName(outputFolder, audioName, "_" + deviceName.Replace(' ', '_') + "." + extension);
			oOptions.ExtOptions = "thread " + (System.Environment.ProcessorCount + 1);
		}

		private static int _threadsCount= System.Environment.ProcessorCount+1;

		/// <summary>
		/// Needs SetConverter to have run, since every step reads _converter.AVPrope.
		/// </summary>
		internal void SetOutputOptions(OutputFileParameters outputFileParameters)
		{
			var oOptions = _converter.OutputOptions;
			var fileStreamInfo = _converter.AVPrope.FileStreamInfo;

			// Init runs first so that nothing from a previous file survives.
			oOptions.Init();			

			FillOutputInfo(oOptions, fileStreamInfo);

			SetVideoParameters(oOptions, outputFileParameters);

			// Runs after SetVideoParameters and sets AudioChannels, AudioSampleRate and
			// AudioBitrate from the parameters, replacing values the format presets wrote.
			SetAudioParameters(oOptions, outputFileParameters);

			SetLanguages(oOptions);

			SetTimeFrame(oOptions, _converter.InputOptions, outputFileParameters);

			// Extension and name are taken after all codec choices; GetOutputVideoFileName may
			// check the disk to avoid an existing file.
			oOptions.FileExt = outputFileParameters.OutputFileExtention;

			oOptions.FileName = outputFileParameters.GetOutputVideoFileName();

			oOptions.CopyTimestamp = false;

			oOptions.DisableSubtitle = true;

			if (outputFileParameters.IsAudioOnly)
				oOptions.DisableVideo = true;

			// Replaces ExtOptions with the quality scale, e.g. "qscale=31" with the default.
			oOptions.ExtOptions = "qscale=" + outputFileParameters.QualityScale;
		}

		private void SetLanguages(ICOutputOptions outputOptions)
		{
			// Only the languages of the first audio stream and the first subtitle stream are
			// carried over.
			if (_converter.AVPrope.AudioStreamCount > 0)
				outputOptions.AudioLanguage = _converter.AVPrope.get_AudioStreamInfos(0).Language;
			if (_converter.AVPrope.SubtitleStreamCount > 0)
				outputOptions.SubtitleLanguage = _converter.AVPrope.get_SubtitleStreamInfos(0).Language;
		}

		private void SetTimeFrame(ICOutputOptions outputOptions, ICInputOptions inputOptions, OutputFileParameters parameters)
		{
			// A TimeLength of -1 leaves the range untouched. Otherwise the input is seeked to
			// TimeStart and the output starts at 0 with the given length.
			if (parameters.TimeLength != -1)
			{
				outputOptions.TimeStart = 0;
				outputOptions.TimeLength = parameters.TimeLength;
				inputOptions.TimeStart = parameters.TimeStart;

			}
		}
		   
		private void SetVideoParameters(ICOutputOptions options, OutputFileParameters parameters)
		{
			if (parameters.IsAudioOnly)
				return;

			SetVideoCodecLight(options, parameters);

			// Runs after the presets, so a null or -1 FrameRate writes null over any preset rate,
			// such as the ".psp" one.
			options.FrameRate = (parameters.FrameRate == null || parameters.FrameRate.Value == -1) ? null : parameters.FrameRate.Value.ToString();

			// Cleared here so that only Rescale can set an aspect ratio.
			options.FrameAspectRatio = null;

			options.VideoBitrate = parameters.GetVideoBitrate(_converter.AVPrope.FirstVideoStreamInfo.BitRate);

			options.TargetType = parameters.TargetType;

			if (parameters.ShouldRescale)
				Rescale(parameters.FrameSize, parameters.FrameSizeRecommended, options);
		}

		private void SetAudioParameters(ICOutputOptions options, OutputFileParameters parameters)
		{
			options.DisableAudio = parameters.IsNoAudio;

			options.AudioBitrate = parameters.GetAudioBitrate(_converter.AVPrope.FirstAudioStreamInfo.BitRate); 

			options.AudioChannels = parameters.AudioChannels;

			options.AudioSampleRate = parameters.AudioSampleRate;

			options.AudioVolume = parameters.AudioVolume;

			SetAudioCodec(options, parameters);

		}

		/// <summary>
		/// Uses the size Code when there is one, else "WxH", e.g. width 640 and height 480 give
		/// "640x480". When frameSize is set, this replaces any preset FrameSize, and padding is
		/// added only when the recommended size differs.
		/// </summary>
		private static void Rescale(FrameSize frameSize, FrameSize frameSizeRecommended, ICOutputOptions outputOptions)
		{
			if (frameSize != null)
			{
				var newFrame = string.IsNullOrEmpty(frameSize.Code) ? frameSize.Width + "x" + frameSize.Height : frameSize.Code;

				outputOptions.FrameSize = newFrame;

				if (frameSize.FrameAspectRatio != null)
					outputOptions.FrameAspectRatio = frameSize.FrameAspectRatio.AspectRatioString;

				if (frameSizeRecommended.Width != frameSize.Width || frameSizeRecommended.Height != frameSize.Height)
					SetPaddings(outputOptions, frameSize, frameSizeRecommended);
			}
		}

		/// <summary>
		/// Centres the picture inside the recommended size, giving any odd leftover pixel to the
		/// bottom or right. Example: 320x181 inside 320x240 gives top 29, bottom 30, and left and
		/// right 0.
		/// </summary>
		private static void SetPaddings(ICOutputOptions outputOptions, FrameSize current, FrameSize recommended)
		{
			var paddingLeft = (recommended.Width - current.Width) / 2;

			var paddingTop = (recommended.Height - current.Height) / 2;

			outputOptions.PadTop = paddingTop;
			outputOptions.PadLeft = paddingLeft;
			outputOptions.PadBottom = recommended.Height - current.Height - paddingTop;
			outputOptions.PadRight = recommended.Width - current.Width - paddingLeft;
		}

		private static void SetAudioCodec(ICOutputOptions outputOptions, OutputFileParameters outputFileParameters)
		{
			// Only custom mode with a named encoder changes the audio codec. Names match
			// case-insensitively, and an unknown name leaves the codec unchanged.
			if (outputFileParameters.IsCustom && !string.IsNullOrEmpty(outputFileParameters.AudioEncoder))
			{
				var audioEncoder = outputFileParameters.AudioEncoder.ToUpperInvariant();

				if (audioEncoder == "AAC")
					outputOptions.AudioCodec = "libfaac";
				else if (audioEncoder == "AC3")
					outputOptions.AudioCodec = "ac3";
				else if (audioEncoder == "FLAC")
					outputOptions.AudioCodec = "flac";
				else if (audioEncoder == "MP3")
					outputOptions.AudioCodec = "libmp3lame";
				else if (audioEncoder == "COPY")
					outputOptions.AudioCodec = "copy";
			}
		}

		private static void SetVideoCodecLight(ICOutputOptions outputOptions, OutputFileParameters outputFileParameters)
		{
			if (outputFileParameters.IsCustom)
				SetCodecSettingsCustom(outputOptions, outputFileParameters);
			else 
				SetSpecialOutputOptionDependOnOutputFormat(outputOptions, outputFileParameters.OutputFileType);
		}




		/// <summary>
		/// The encoder name is passed through as given; libx264 also gets its default preset.
		/// </summary>
		private static void SetCodecSettingsCustom(ICOutputOptions outputOptions, OutputFileParameters outputFileParameters)
		{		

			outputOptions.VideoCodec = outputFileParameters.VideoEncoder;

			if (outputOptions.VideoCodec == "libx264")
				outputOptions.VideoPreset = "libx264-default";
		}


		/// <summary>
		/// Copies the source tags into the output metadata and stamps the current time; a null
		/// source info leaves the metadata as Init left it.
		/// </summary>
		private static void FillOutputInfo(ICOutputOptions outputOptions, CFileStreamInfo inputFileInfo)
		{
			if (inputFileInfo != null)
			{
				outputOptions.Info.Title = inputFileInfo.Title;
				outputOptions.Info.Author = inputFileInfo.Author;
				outputOptions.Info.Copyright = inputFileInfo.Copyright;
				outputOptions.Info.Comment = inputFileInfo.Comment;
				outputOptions.Info.Album = inputFileInfo.Album;
				outputOptions.Info.Year = inputFileInfo.Year;
				outputOptions.Info.Track = inputFileInfo.Track;
				outputOptions.Info.TimeStamp = DateTime.Now;
			}
		}

		/// <summary>
		/// Branches on the device format key rather than the real extension; a key that matches
		/// nothing leaves the codecs as Init set them.
		/// </summary>
		private static void SetSpecialOutputOptionDependOnOutputFormat(ICOutputOptions outputOptions, string fileExt)
		{
			if (fileExt == ".mpg")
			{
				outputOptions.VideoCodec = "libxvid";
			}
			else if (fileExt == ".flv" || fileExt == ".swf")
			{
				// For Flash outputs, any sample rate other than 11025, 22050 or 44100 is forced to
				// 22050.
				if (outputOptions.AudioSampleRate != 11025 &&
					outputOptions.AudioSampleRate != 22050 &&
					outputOptions.AudioSampleRate != 44100)
					outputOptions.AudioSampleRate = 22050;
			}
			else if (fileExt == ".ogg")
			{
				outputOptions.AudioCodec = "libvorbis";
				outputOptions.VideoCodec = "libtheora";
			}
			else if (fileExt == ".psp")
			{
				outputOptions.FileFormat = "psp";
				outputOptions.VideoCodec = "mpeg4";
				outputOptions.AudioCodec = "libfaac";
				outputOptions.AudioSampleRate = 24000;
				outputOptions.FrameRate = "15000/1001";
			}
			else if (fileExt == ".ipod")
			{
				outputOptions.VideoCodec = "libx264";
				outputOptions.VideoPreset = "libx264-default";
				outputOptions.AudioCodec = "libfaac";
			}
			else if (fileExt == ".ipodmpeg")
			{
				outputOptions.VideoCodec = "libxvid";
				outputOptions.AudioCodec = "libfaac";
			}
			else if (fileExt == ".rm10")
			{
				outputOptions.VideoCodec = "rv10";
			}
			else if (fileExt == ".rm20")
			{
				outputOptions.VideoCodec = "rv20";
			}
			else if (fileExt == ".mp4")
			{
				outputOptions.VideoCodec = "libxvid";
			}
			else if (fileExt == ".wmv")
			{
				outputOptions.VideoCodec = "wmv2";
				outputOptions.AudioCodec = "wmav2";
			}
			else if (fileExt == ".mkv")
			{
				outputOptions.VideoCodec = "libx264";
				outputOptions.VideoPreset = "libx264-default";
			}
			else if (fileExt == ".wma")
			{
				outputOptions.DisableVideo = true;
				outputOptions.AudioCodec = "wmav2";
			}
			else if (fileExt == ".3gp")
			{
				// The ".3gp" preset asks for mono 8000 Hz audio at 7400 and a 128x96 frame.
				outputOptions.AudioChannels = 1;
				outputOptions.AudioSampleRate = 8000;
				outputOptions.AudioBitrate = 7400;
				outputOptions.FrameSize = "128x96";
			}
			else if (fileExt == ".avi")
			{
				outputOptions.VideoCodec = "libxvid";
			}
		}
	}
}
