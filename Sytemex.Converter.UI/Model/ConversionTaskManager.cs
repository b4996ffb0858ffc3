using CAVEditLib;

namespace Sytemex.Converter.UI.Model
{
    /// <summary>
    /// Drives the conversion of one file for the selected device item: builds the output options,
    /// reports progress and decides, through IsConversionComplete, whether VideoRenderer runs the
    /// same file again or moves on.
    /// </summary>
    internal class ConversionTaskManager
    {
        protected FileForConvert _file;

        protected bool _isConversionComplete;

        /// <summary>
        /// Picks the manager for the selected item; while files are joined, CTMSplit, which asks
        /// for the item's own manager with withoutJoin set.
        /// </summary>
        internal static ConversionTaskManager GetTaskManager(bool withoutJoin)
        {
            if (VideoRenderer.Instance.IsNeedJoinFiles && !withoutJoin)
                return new CTMSplit();

            if (DeviceManager.Instance.IsSelectedDeviceYoutube)
                return new CTMYoutube();

            DeviceItemBase item = DeviceManager.Instance.SelectedDeviceItem;

            switch (item.FileExtension)
            {
                case ".dvd":
                    return new CTMDvd();
                case ".avi":
                    return new CTMAvi();
                case ".wmv":
                    return new CTMWMV();
                case ".mpg":
                    return new CTMMpeg();
                case ".flv":
                    return new CTMFlash();
                case ".3gp":
                    return new CTM3gp();
                case ".amr":
                    return new CTMAmr();
                case ".flac":
                    return new CTMFlac();
                case ".mp3":
                    return new CTMAudioExtraction();
                case ".wav":
                    return new CTMAudioDefault();
            }

            if (item is DeviceItemFormat)
                return new CTMFormat();

            return new CTMDefault();
        }

        internal virtual void SetFileForConvert(FileForConvert file)
        {
            _file = file;
            _isConversionComplete = false;
        }

        internal virtual bool IsConversionComplete
        {
            get { return _isConversionComplete; }
        }

        internal virtual void OnCompleted()
        {
            _file.IsConverted = true;
            _isConversionComplete = true;
        }

        internal virtual void OnCompletedError(string error)
        {
            _file.SetError(error);
            _isConversionComplete = true;
        }

        /// <summary>
        /// true when the run is over; false asks VideoRenderer for another pass over the list.
        /// </summary>
        internal virtual bool OnAllCompleted()
        {
            return true;
        }

        internal virtual void ResetState()
        {
            _file = null;
            _isConversionComplete = false;
        }

        internal virtual void SetOutputOptions(ICAVConverter converter, OutputVideoOptions options)
        {
            options.SetOutputOptions(CreateConversionParameters(_file, converter.AVPrope.FirstVideoStreamInfo));
        }

        /// <summary>
        /// VideoRenderer's way in to SetConvertedPercent.
        /// </summary>
        internal void OnProgressInfo(ICProgressInfo progressInfo)
        {
            SetConvertedPercent(progressInfo);
        }

        /// <summary>
        /// The item's bitrates are in kbit/s, while the engine and OutputFileParameters compare them
        /// with the source stream's bit/s, so they are multiplied by 1000 (0 stays auto).
        /// </summary>
        protected virtual OutputFileParameters CreateConversionParameters(FileForConvert file, CVideoStreamInfo videoStream)
        {
            DeviceItemBase item = DeviceManager.Instance.SelectedDeviceItem;
            DeviceItemFormat itemFormat = item as DeviceItemFormat;

            var parameters = new OutputFileParameters();

            parameters.OutputFileType = item.FileExtension;
            parameters.DeviceName = item.Name;
            parameters.VideoName = file.NameVideo;
            parameters.OutputFolder = VideoRenderer.Instance.OutputDirectory;

            parameters.VideoBitrate = item.VideoBitrate * 1000;
            parameters.AudioBitrate = item.AudioBitrate * 1000;

            // A format item holds the codec label ("DivX") in VideoCodec; the engine wants its name.
            parameters.VideoEncoder = itemFormat != null ? itemFormat.CustomVideoCodec.VideoEncoderString : item.VideoCodec;
            parameters.AudioEncoder = item.AudioCodec;

            parameters.FrameRate = item.FrameRate;
            parameters.AudioSampleRate = (int)item.SampleRate;
            parameters.AudioChannels = item.AudioChannels;
            parameters.IsNoAudio = !item.HasSound;

            if ((itemFormat != null && itemFormat.IsSameSize) || item.Width <= 0 || item.Height <= 0)
                parameters.FrameSizeRecommended = new FrameSize(file.VideoOriginalWidth, file.VideoOriginalHeight);
            else
                parameters.FrameSizeRecommended = new FrameSize(item.Width, item.Height);

            // An audio-only source has no video stream; the recommended frame is taken as it is.
            parameters.FrameSize = videoStream == null
                ? parameters.FrameSizeRecommended
                : ScalingModule.Scale(parameters.FrameSizeRecommended.Width, parameters.FrameSizeRecommended.Height,
                                      videoStream.Width, videoStream.Height);

            return parameters;
        }

        protected virtual void SetConvertedPercent(ICProgressInfo progressInfo)
        {
            _file.PercentConverted = (double)progressInfo.CurrentDuration / _file.Duration * 100;
        }
    }
}
