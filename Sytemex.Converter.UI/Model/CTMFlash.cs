/*
 * Takes the base conversion parameters and sets the audio sample rate to 22050 when it is zero or
 * negative. Positive rates are kept.
 */
using System;
using System.Runtime.CompilerServices;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMFlash : ConversionTaskManager
    {
        protected override OutputFileParameters CreateConversionParameters(FileForConvert file, CAVEditLib.CVideoStreamInfo videoStream)
        {
            var parameters = base.CreateConversionParameters(file, videoStream);

            if(parameters.AudioSampleRate <= 0)
                parameters.AudioSampleRate = 22050;

            return parameters;
        }
    }
}
