/*
 * Checks three Helpers functions with fixed inputs: the filter for dropped files, duration
 * formatting and conversion, and sample-rate correction.
 */
using Sytemex.Converter.UI.Utils;
using Xunit;

namespace Sytemex.Converter.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void DropKeepsSupportedMediaFilesInOrderAndRejectsTheRest()
        {
            string[] dropped = { @"C:\clips\a.MP4", @"C:\notes\b.txt", @"C:\music\c.flac", @"C:\clips\noext" };

            // The extension match ignores case, so .MP4 passes, and a path with no extension is
            // dropped.
            Assert.Equal(new[] { @"C:\clips\a.MP4", @"C:\music\c.flac" }, Helpers.BuildFileListFromDrop(dropped));
        }

        [Fact]
        public void DurationInMicrosecondsShowsHoursMinutesAndSeconds()
        {
            // Durations count microseconds. 3725000000 µs is 3725 s, which is 1 h 2 min 5 s, and
            // 15 minutes is 900 s, which is 900000000 µs.
            Assert.Equal("01:02:05", Helpers.DurationToStr(3725000000L));
            Assert.Equal(900000000L, Helpers.TimeSpanToLongDuration(new System.TimeSpan(0, 15, 0)));
        }

        [Fact]
        public void SampleRateIsCorrectedToTheNearestAcceptedRate()
        {
            Assert.Equal(44100, Helpers.GetCorrectSampleRate(44000));
            Assert.Equal(48000, Helpers.GetCorrectSampleRate(96000));
        }
    }
}
