/*
 * Converts with the format manager's parameters and renames the result to an .avi extension when
 * conversion completes.
 */
using System;
using System.IO;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMAvi : CTMFormat
    {
        internal override void OnCompleted()
        {
            // The rename runs before base.OnCompleted, so FileInfoResultConvert already points at
            // the .avi path when the base handler runs.
            Rename();

            base.OnCompleted();
        }

        protected override OutputFileParameters CreateConversionParameters(FileForConvert file, CAVEditLib.CVideoStreamInfo videoStream)
        {
            var parameters = base.CreateConversionParameters(file, videoStream);

            // The as-cast gives null for any other item type. That case falls to the else branch,
            // which turns the .mp4 extension flag on; only the OGG, WMV7 and WMV8 codecs turn it
            // off.
            var item = DeviceManager.Instance.SelectedDeviceItem as DeviceItemFormat;

            if (item != null && (item.VideoCodec == "OGG" || item.VideoCodec == "WMV7" || item.VideoCodec == "WMV8"))
                parameters.IsUseMp4Extension = false;
            else
                parameters.IsUseMp4Extension = true;

            return parameters;
        }

        private void Rename()
        {
            string newFileName = Path.ChangeExtension(_file.FileInfoResultConvert.FullName, "avi");

            File.Move(_file.FileInfoResultConvert.FullName, newFileName);

            _file.FileInfoResultConvert = new FileInfo(newFileName);
        }
    }
}
