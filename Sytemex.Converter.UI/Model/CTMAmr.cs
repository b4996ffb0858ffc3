/*
 * Runs the base audio output setup, then overwrites the converter's audio settings with fixed
 * values: 8000 Hz, one channel and bitrate 12200.
 */
using CAVEditLib;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMAmr : CTMAudioDefault
    {
        internal override void SetOutputOptions(ICAVConverter converter, OutputVideoOptions options)
        {
            base.SetOutputOptions(converter, options);

            // These assignments come after the base call, so they are the values the converter
            // ends up with.
            converter.OutputOptions.AudioSampleRate = 8000;
            converter.OutputOptions.AudioChannels = 1;
            converter.OutputOptions.AudioBitrate = 12200;
        }
    }
}
