/*
 * Gives each file up to two attempts. The first uses the base parameters, and an error from it is
 * dropped. Setting the same file again starts a second pass with custom parameters: empty
 * encoders, video bitrate 0 and the original audio bitrate. Only second-pass errors reach the base
 * handler.
 */
using System;
using System.Runtime.CompilerServices;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMDefault : ConversionTaskManager
    {
        protected FileForConvert _oldFile;

        protected bool _isFirstPass = true;

        internal override void SetFileForConvert(FileForConvert file)
        {
            base.SetFileForConvert(file);

            // Alternates per file. The first call with a file marks pass one, and a repeat call
            // with the same file marks pass two and clears _oldFile, so a third call begins at
            // pass one again.
            if (_oldFile != file)
            {
                _oldFile = file;
                _isFirstPass = true;
            }
            else
            {
                _oldFile = null;
                _isFirstPass = false;
            }
        }

        internal override void OnCompletedError(string error)
        {
            if (!_isFirstPass)
            {
                base.OnCompletedError(error);
            }
        }

        /// <summary>
        /// Returns to the first-pass state without calling the base ResetState.
        /// </summary>
        internal override void ResetState()
        {
            _isFirstPass = true;
            _oldFile = null;
        }

        protected override OutputFileParameters CreateConversionParameters(FileForConvert file, CAVEditLib.CVideoStreamInfo videoStream)
        {
            var parameters = base.CreateConversionParameters(file, videoStream);

            if (!_isFirstPass)
            {
                parameters.VideoEncoder = string.Empty;
                parameters.AudioEncoder = string.Empty;

                parameters.IsCustom = true;

                parameters.VideoBitrate = 0;
                parameters.AudioBitrate = OutputFileParameters.AUDIO_BITRATE_ORIGINAL;

                parameters.IsUseMp4Extension = false;
            }

            return parameters;
        }
    }
}
