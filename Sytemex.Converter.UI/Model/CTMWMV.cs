/*
 * Starts from the format manager's parameters and keeps the video encoder only when it is wmv1 or
 * wmv2. Any other value, including empty, becomes wmv2.
 */
using System;
using System.Runtime.CompilerServices;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMWMV : CTMFormat
    {
        protected override OutputFileParameters CreateConversionParameters(FileForConvert file, CAVEditLib.CVideoStreamInfo videoStream)
        {
            var parameters = base.CreateConversionParameters(file, videoStream);

            if(parameters.VideoEncoder != "wmv1" && parameters.VideoEncoder != "wmv2")
                parameters.VideoEncoder = "wmv2";

            return parameters;
        }
    }
}
