/*
 * Marks the base conversion parameters as custom. For a selected item with the DivX video codec
 * and a frame rate of 0 or -1, it fixes the frame rate at 25. Managers deriving from this class
 * start from these parameters.
 */
using System;
using System.Runtime.CompilerServices;
using Sytemex.Converter.UI.Utils;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMFormat : ConversionTaskManager
    {
        protected override OutputFileParameters CreateConversionParameters(FileForConvert file, CAVEditLib.CVideoStreamInfo videoStream)
        {
            OutputFileParameters parameters = base.CreateConversionParameters(file, videoStream);
            parameters.IsCustom = true;

            var selectedDeviceItem = DeviceManager.Instance.SelectedDeviceItem;

            if (selectedDeviceItem != null)
            {
                if(selectedDeviceItem.VideoCodec == "DivX" && (selectedDeviceItem.FrameRate == 0 || selectedDeviceItem.FrameRate == -1))
                    parameters.FrameRate = 25;
            }

            return parameters;
        }
    }
}
