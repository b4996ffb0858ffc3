/*
 * Runs the format manager's output setup, then wipes the converter's output options except the
 * file name. It refills the sample rate and channel count from the input's first audio stream.
 */
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMAudioExtraction : CTMFormat
    {
        internal override void SetOutputOptions(CAVEditLib.ICAVConverter converter, OutputVideoOptions options)
        {
            base.SetOutputOptions(converter, options);

            string fileName = converter.OutputOptions.FileName;

            // Init discards everything the base set, so the file name is saved beforehand and
            // written back to keep the same output path.
            converter.OutputOptions.Init();

            converter.OutputOptions.FileName = fileName;

            int sampleRate = Helpers.GetCorrectSampleRate(converter.AVPrope.FirstAudioStreamInfo.SampleRate);

            converter.OutputOptions.AudioSampleRate = sampleRate;
            converter.OutputOptions.AudioChannels = converter.AVPrope.FirstAudioStreamInfo.Channels;
        }
    }
}
