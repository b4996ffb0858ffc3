using System;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMYoutube : ConversionTaskManager
    {
        private static readonly long YoutubeVideoMaxDuration =
            Helpers.TimeSpanToLongDuration(new TimeSpan(0, 15, 0));

        private int _partsConverted = 0;
        private int _tryNumber = 1;

        private OutputFileParameters _lastParams;

        internal override void OnCompletedError(string error)
        {
            if (_tryNumber > 1)
                base.OnCompletedError(error);
            else
                _tryNumber++;
        }

        internal override void SetOutputOptions(CAVEditLib.ICAVConverter converter, OutputVideoOptions options)
        {
            base.SetOutputOptions(converter, options);

            if (_tryNumber > 1)
            {
                var o = converter.OutputOptions;
                o.ExtOptions = o.ExtOptions + Environment.NewLine + "sameq";
            }
        }

        internal override void OnCompleted()
        {
            int countPart = GetCountOutputFilePart(_file.Duration);

            if (countPart != 0)
            {
                _partsConverted++;
                _tryNumber = 1;//Попытки отдевать нулю.Нужно как только будет завершено одно из перекодировок!
                if (_partsConverted < countPart)
                {
                    _isConversionComplete = false;
                    return;
                }
            }
            base.OnCompleted();
        }

        protected override OutputFileParameters CreateConversionParameters(FileForConvert file, CAVEditLib.CVideoStreamInfo videoStream)
        {
            var parameters = new OutputFileParameters();

            parameters.DeviceName = DeviceManager.Instance.SelectedDeviceItem.Name;
            parameters.OutputFolder = VideoRenderer.Instance.OutputDirectory;
            parameters.VideoName = _file.NameVideo;
            parameters.OutputFileType = _file.FileInfo.Extension;

            //Если видео требует многочастную обработку
            if (GetCountOutputFilePart(_file.Duration) > 1)
            {
                parameters.OutputFileSuffix = (_partsConverted + 1).ToString();
                parameters.TimeStart = _partsConverted * YoutubeVideoMaxDuration;
                parameters.TimeLength = GetVideoLength();
            }

            parameters.VideoBitrate = OutputFileParameters.VIDEO_BITRATE_AUTO;

            parameters.AudioBitrate = OutputFileParameters.AUDIO_BITRATE_AUTO;

            parameters.ShouldRescale = false;
            parameters.IsCustom = true;

            if (_tryNumber == 1)
            {
                parameters.VideoEncoder = "copy";
                parameters.AudioEncoder = "copy";
            }

            parameters.AudioVolume = -1;

            _lastParams = parameters;

            return _lastParams;
        }

        protected override void SetConvertedPercent(CAVEditLib.ICProgressInfo progressInfo)
        {
            //Логика отсчета процента конвертации достаточно сложна в случае, если нам необходимо выполнить много-части обработку видео
            //
            //Формула  Pc = ((ationPartLen * currentPart) + progressInfo.CurrentDuration) / _file.Duration * 100
            //Где Pc - процент конвертации
            //_file.Duration - длина продолжительности видео файла ( это значение больше чем ActionPartLen * currentPart если видео требует
            //много-частного конвертирования, поэтому действия указанные ниже необходимы)
            //currentPart - номер часту видео ( первая, вторая, третья и тд.) в этом методе currentPart == _partsConverted
            //ActionPartLen - продолжительность части одного видео.В это му случае она равна 15 минут, так как ограничение 
            //качества видео на самом Youtube

            int countPart = GetCountOutputFilePart(_file.Duration);

            double actionTimeLength = _partsConverted * YoutubeVideoMaxDuration;

            double trackPercent = ((actionTimeLength + progressInfo.CurrentDuration) / _file.Duration) * 100;

            if (trackPercent > 400 || trackPercent < 0)
                trackPercent = 1;

            _file.PercentConverted = trackPercent;
        }

        internal override void ResetState()
        {
            Reset();
        }

        private void Reset()
        {
            _partsConverted = 0;
            _lastParams = null;
            _tryNumber = 1;
        }

        private static int GetCountOutputFilePart(long duration)
        {
            double parts = (double)duration / YoutubeVideoMaxDuration;
            int count = (int)parts;
            if (count < parts)
                count += 1;
            return count;
        }

        private long GetVideoLength()
        {
            int countPart = GetCountOutputFilePart(_file.Duration);

            if (countPart == 1)
                return _file.Duration;

            if (countPart - _partsConverted >= 2)
                return YoutubeVideoMaxDuration;

            return _file.Duration - _partsConverted * YoutubeVideoMaxDuration;
        }
    }
}
