/*
 * Checks the conversion model against the shipped Devices and Formats XML data and against plain
 * OutputFileParameters objects. The data must cover each output type, and a Device's items must
 * give size and bitrates for the chosen quality. ScalingModule.Scale must fit a picture into a
 * frame, and OutputFileParameters must build extensions, output names and bitrates. Read loads one
 * DataContract-serialized XML file from the test's base directory. ReadAll first reads the
 * folder's own index file, a string array, and then each file that array names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Sytemex.Converter.UI.Model;
using Xunit;

namespace Sytemex.Converter.Tests
{
    public class ConversionTests
    {
        // The UI project copies Devices/** and Formats/** beside the exe, and so beside the tests.
        private static T Read<T>(string folder, string name)
        {
            using (XmlReader reader = XmlReader.Create(Path.Combine(AppContext.BaseDirectory, folder, name + ".xml")))
                return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
        }

        private static DeviceInfo[] ReadAll(string folder)
        {
            // Example: if Devices/Devices.xml lists "iPhone", this then reads Devices/iPhone.xml
            // into a DeviceInfo.
            return Read<string[]>(folder, folder).Select(name => Read<DeviceInfo>(folder, name)).ToArray();
        }

        [Fact]
        public void ShippedDataHoldAnItemForEveryTaskManager()
        {
            DeviceInfo[] devices = ReadAll("Devices");
            DeviceInfo[] formats = ReadAll("Formats");

            // A device's items carry their own extension; a format's items take the base one.
            string[] deviceExtensions = devices.SelectMany(d => d.Items)
                .Select(i => i.GetSettings("FileExtention").Value).ToArray();
            string[] formatExtensions = formats.Select(f => f.BaseFileExt).ToArray();

            // The data needs the .dvd device item and at least one device item with another
            // extension.
            Assert.Contains(".dvd", deviceExtensions);
            Assert.Contains(deviceExtensions, e => e != ".dvd");
            foreach (string ext in new[] { ".avi", ".wmv", ".mpg", ".flv", ".3gp", ".amr", ".flac", ".mp3", ".wav", ".mp4" })
                Assert.Contains(ext, formatExtensions);
            Assert.Contains(formats, f => f.DeviceName.ToUpperInvariant().Contains("YOUTUBE"));

            // The audio managers name their output from the format's AudioExtension.
            Assert.All(formats.Where(f => f.BaseFileExt == ".wav" || f.BaseFileExt == ".amr"),
                f => Assert.Equal(f.BaseFileExt.Substring(1), f.AudioExtension));
        }

        [Fact]
        public void DeviceItemsGiveTheSizeAndTheBitratesOfTheChosenQuality()
        {
            var device = new Device(Read<DeviceInfo>("Devices", "iPhone"));
            DeviceItemBase item = device.Items[0];

            Assert.Equal(new[] { "iPhone", "iPhone 4" }, device.Items.Select(i => i.Name));
            Assert.Equal(480, item.Width);
            Assert.Equal(320, item.Height);
            Assert.Equal(".ipod", item.FileExtension);
            Assert.Equal(1500, item.VideoBitrate);
            Assert.Equal(128, item.AudioBitrate);

            device.SelectedQuality = 1;
            // Initialize is called after SelectedQuality changes, so the item picks up the
            // bitrates of quality 1. The test reads nothing in between.
            item.Initialize();

            Assert.Equal(600, item.VideoBitrate);
            Assert.Equal(64, item.AudioBitrate);
        }

        [Fact]
        public void DevicesOfTheSameNameAreOneKey()
        {
            var info = Read<DeviceInfo>("Devices", "iPhone");

            // The set keeps a single entry, so Device's Equals and GetHashCode treat two Devices
            // built from the same info as one.
            Assert.Single(new HashSet<Device> { new Device(info), new Device(info) });
        }

        [Theory]
        [InlineData(640, 480, 1280, 720, 640, 360)]   // wider source: full width, bars above and below
        [InlineData(640, 480, 480, 640, 360, 480)]    // taller source: full height, bars at the sides
        [InlineData(720, 576, 1920, 1080, 720, 404)]  // 405 made even
        [InlineData(720, 576, 0, 0, 720, 576)]        // unknown source: the recommended frame
        public void ScaleFitsThePictureInsideTheRecommendedFrame(int recW, int recH, int w, int h, int expectedW, int expectedH)
        {
            // Worked case: a 1920x1080 source in a 720x576 frame is limited by width. The factor
            // is 720/1920 = 0.375, so the height is 1080 × 0.375 = 405, and the expected value is
            // 404, the even number below it.
            FrameSize size = ScalingModule.Scale(recW, recH, w, h);

            Assert.Equal(expectedW, size.Width);
            Assert.Equal(expectedH, size.Height);
        }

        [Theory]
        [InlineData(".dvd", "_dvd.mpg")]
        [InlineData(".psp", "_psp.mp4")]
        [InlineData(".ipod", ".mp4")]
        [InlineData(".avi", ".avi")]
        public void OutputTypeMapsToTheFileExtension(string outputType, string extension)
        {
            Assert.Equal(extension, new OutputFileParameters { OutputFileType = outputType }.OutputFileExtention);
        }

        [Fact]
        public void OutputNameCarriesTheDeviceTagAndAvoidsExistingFiles()
        {
            // A new folder under the temp path means the name checks in GetOutputVideoFileName see
            // only files this test writes.
            string dir = Path.Combine(Path.GetTempPath(), "h6-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var parameters = new OutputFileParameters
                {
                    OutputFolder = Path.Combine(dir, "out"),
                    VideoName = "clip",
                    DeviceName = "My Player",
                    OutputFileType = ".ipod"
                };

                // The program joins with "\\", which on Linux is part of a file name in dir.
                string first = Path.Combine(dir, "out") + "\\clip_My_Player_.mp4";
                // "My Player" becomes "My_Player_", with the space turned into an underscore and a
                // trailing one added, before ".mp4", the extension of the .ipod type.
                Assert.Equal(first, parameters.GetOutputVideoFileName());

                string taken = Path.Combine(dir, "out") + "\\clip_(new_";
                File.WriteAllText(first, "");
                // While the plain name exists, "(new_1)" goes after the video name. With that name
                // taken as well, "(new_2)" is used, so the number goes up by one for each name
                // already taken.
                Assert.Equal(taken + "1)_My_Player_.mp4", parameters.GetOutputVideoFileName());

                File.WriteAllText(taken + "1)_My_Player_.mp4", "");
                Assert.Equal(taken + "2)_My_Player_.mp4", parameters.GetOutputVideoFileName());

                // A fixed name takes ".mp4" in place of its extension, or as one where it has none.
                parameters.IsUseMp4Extension = true;
                parameters.SimpleFileName = "file_00001.mpg";
                Assert.Equal(Path.Combine(dir, "out") + "\\file_00001.mp4", parameters.GetOutputVideoFileName());
                parameters.SimpleFileName = "joined";
                Assert.Equal(Path.Combine(dir, "out") + "\\joined.mp4", parameters.GetOutputVideoFileName());
            }
            finally
            {
                // Removes the folder and every file written into it, even when an assertion fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void BitratesResolveAgainstTheSourceStream()
        {
            var parameters = new OutputFileParameters();

            parameters.VideoBitrate = OutputFileParameters.VIDEO_BITRATE_ORIGINAL;
            // VIDEO_BITRATE_ORIGINAL takes the source's rate, and 0 gives -1. A request of 500000
            // is kept against an 800000 source but gives -1 against a 500000 one, so video drops a
            // request equal to the source.
            Assert.Equal(800000, parameters.GetVideoBitrate(800000));
            parameters.VideoBitrate = 0;
            Assert.Equal(-1, parameters.GetVideoBitrate(800000));
            parameters.VideoBitrate = 500000;
            Assert.Equal(500000, parameters.GetVideoBitrate(800000));
            Assert.Equal(-1, parameters.GetVideoBitrate(500000));

            // Audio keeps a request equal to the source and drops only one above it.
            parameters.AudioBitrate = 128000;
            Assert.Equal(128000, parameters.GetAudioBitrate(128000));
            Assert.Equal(-1, parameters.GetAudioBitrate(96000));
        }
    }
}
