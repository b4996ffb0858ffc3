/*
 * Starts from the format manager's parameters and keeps the video encoder only when it is
 * mpeg1video or mpeg2video. Any other value, including empty, becomes mpeg2video.
 */
using System;
using System.Runtime.CompilerServices;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMMpeg : CTMFormat
    {
        protected override OutputFileParameters CreateConversionParameters(FileForConvert file, CAVEditLib.CVideoStreamInfo videoStream)
        {
            var parameters = base.CreateConversionParameters(file, videoStream);

            if(parameters.VideoEncoder != "mpeg1video" && parameters.VideoEncoder != "mpeg2video")
                parameters.VideoEncoder = "mpeg2video";

            return parameters;
        }
    }
}
