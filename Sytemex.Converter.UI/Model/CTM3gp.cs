/*
 * Builds the base conversion parameters, then forces mono audio. It fills in a sample rate of 8000
 * and a bitrate of 7400 wherever the base left 0 or -1.
 */
namespace Sytemex.Converter.UI.Model
{
    internal class CTM3gp : ConversionTaskManager
    {
        protected override OutputFileParameters CreateConversionParameters(FileForConvert file, CAVEditLib.CVideoStreamInfo videoStream)
        {
            OutputFileParameters parameters = base.CreateConversionParameters(file, videoStream);

            ResetDefaults(parameters);

            return parameters;
        }

        private void ResetDefaults(OutputFileParameters parameters)
        {
            parameters.AudioChannels = 1;

            // Both 0 and -1 count as unset. Any other value from the base, including a custom
            // positive rate, is kept.
            if (parameters.AudioSampleRate == 0 || parameters.AudioSampleRate == -1)
                parameters.AudioSampleRate = 8000;

            if (parameters.AudioBitrate == 0 || parameters.AudioBitrate == -1)
                parameters.AudioBitrate = 7400;
        }
    }
}
