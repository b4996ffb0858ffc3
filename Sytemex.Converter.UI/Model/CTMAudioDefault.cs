/*
 * Sets the audio output options from the renderer's output directory, the current file's
 * NameVideo, and the selected device item's name and audio extension.
 */
using CAVEditLib;

namespace Sytemex.Converter.UI.Model
{
    internal class CTMAudioDefault : ConversionTaskManager
    {
        internal override void SetOutputOptions(ICAVConverter converter, OutputVideoOptions options)
        {
            // _file must already be set through SetFileForConvert before this runs.
            options.SetOutputAudioOptions(false, VideoRenderer.Instance.OutputDirectory, _file.NameVideo,
                DeviceManager.Instance.SelectedDeviceItem.Name,
                DeviceManager.Instance.SelectedDeviceItem.AudioExtension);
        }
    }
}
