/*
 * Supplies the fixed option lists for video conversion: bitrate, encoder and frame rate, built the
 * same way as the audio lists. Each class creates its own instances through a private constructor.
 * It builds its list on the first read of the static list property, caches it, and returns the
 * same ReadOnlyCollection on every later read. The shared Auto instance always sits at index 0, so
 * it can be recognised by reference. VideoBitrate and VideoFrameRate override ToString to return
 * their label, so formatting or binding them without a display path still shows that text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sytemex.Converter.UI.Model
{
    /// <summary>
    /// Pairs a video bitrate label with its number; the number is internal and 0 marks Auto.
    /// </summary>
    public class VideoBitrate
    {
        /// <summary>
        /// The same object as VideoBitrateAuto and the first list entry.
        /// </summary>
        private static VideoBitrate _videoBitrateAuto = new VideoBitrate("Auto", 0);
        private static List<VideoBitrate> _lstVideoBitrates = null;
        private static ReadOnlyCollection<VideoBitrate> _videoBitratesCollections = null;

        internal Int32 Bitrate { get; private set; }

        public String BitrateString { get; private set; }

        private VideoBitrate(String strBitrate, Int32 bitrate)
        {
            Bitrate = bitrate;
            BitrateString = strBitrate;
        }

        public static ReadOnlyCollection<VideoBitrate> VideoBitrates
        {
            get
            {
                // Built once on the first read; later reads return the cached wrapper.
                if (_videoBitratesCollections == null)
                {
                    _lstVideoBitrates = VideoBitrate.GetCollection();
                    _videoBitratesCollections = new ReadOnlyCollection<VideoBitrate>(_lstVideoBitrates);
                }
                return _videoBitratesCollections;
            }
        }

        /// <summary>
        /// After Auto each value doubles the one before: 100, 200, 400 and so on up to 12800, eight
        /// steps in all.
        /// </summary>
        private static List<VideoBitrate> GetCollection()
        {
            return new List<VideoBitrate>()
            {
                VideoBitrate.VideoBitrateAuto,
                new VideoBitrate("100", 100),
                new VideoBitrate("200", 200),
                new VideoBitrate("400", 400),
                new VideoBitrate("800", 800),
                new VideoBitrate("1600", 1600),
                new VideoBitrate("3200", 3200),
                new VideoBitrate("6400", 6400),
                new VideoBitrate("12800", 12800)
            };
        }

        /// <summary>
        /// Returns the label, so "Auto" or "1600" shows wherever the object is turned into text.
        /// </summary>
        public override string ToString()
        {
            return this.BitrateString;
        }

        public static VideoBitrate VideoBitrateAuto
        {
            get
            {
                return VideoBitrate._videoBitrateAuto;
            }
        }
    }

    /// <summary>
    /// The first constructor argument goes to the internal VideoEncoderString and the second to the
    /// public VideoEncoderCodeString. So here the public string holds labels such as DivX or H.264,
    /// and the internal one holds names such as mpeg4 or libx264.
    /// </summary>
    public class VideoEncoder
    {
        /// <summary>
        /// Auto carries libxvid, the same internal name as the XviD entry.
        /// </summary>
        private static VideoEncoder _videoEncoderAuto = new VideoEncoder("libxvid", "Auto");
        private static List<VideoEncoder> _lstVideoEncoders = null;
        private static ReadOnlyCollection<VideoEncoder> _videoEncoderCollections = null;

        internal String VideoEncoderString { get; private set; }

        public String VideoEncoderCodeString { get; private set; }

        private VideoEncoder(String strVideoEncoder, String strVideoEncoderCode)
        {
            VideoEncoderString = strVideoEncoder;
            VideoEncoderCodeString = strVideoEncoderCode;
        }

        public static ReadOnlyCollection<VideoEncoder> VideoEncoders
        {
            get
            {
                if (_videoEncoderCollections == null)
                {
                    _lstVideoEncoders = VideoEncoder.GetCollection();
                    _videoEncoderCollections = new ReadOnlyCollection<VideoEncoder>(_lstVideoEncoders);
                }
                return _videoEncoderCollections;
            }
        }

        /// <summary>
        /// DivX and MPEG4 both carry mpeg4, so two labels lead to the same internal name; they are
        /// still separate objects and are not equal by reference.
        /// </summary>
        private static List<VideoEncoder> GetCollection()
        {
            return new List<VideoEncoder>()
            {
                VideoEncoder.VideoEncoderAuto,
                new VideoEncoder("mpeg4", "DivX"),
                new VideoEncoder("mpeg4", "MPEG4"),
                new VideoEncoder("libxvid", "XviD"),
                new VideoEncoder("libx264", "H.264"),
                new VideoEncoder("mpeg2video", "MPEG2"),
                new VideoEncoder("mpeg1video", "MPEG1"),
                new VideoEncoder("wmv1", "WMV7"),
                new VideoEncoder("wmv2", "WMV8"),
                new VideoEncoder("libtheora", "OGG")
            };
        }

        public static VideoEncoder VideoEncoderAuto
        {
            get
            {
                return VideoEncoder._videoEncoderAuto;
            }
        }
    }

    public class VideoFrameRate
    {
        /// <summary>
        /// Auto uses -1 as its frame rate, a value no real entry uses.
        /// </summary>
        private static VideoFrameRate _videoFrameRateAuto = new VideoFrameRate("Auto", -1);
        private static List<VideoFrameRate> _lstVideoFrameRates = null;
        private static ReadOnlyCollection<VideoFrameRate> _videoFrameRateCollections = null;

        /// <summary>
        /// The labels carry an " fps" suffix, so the number must come from here and not from
        /// parsing FrameRateString.
        /// </summary>
        internal Int32 FrameRate { get; private set; }

        public String FrameRateString { get; private set; }

        private VideoFrameRate(String strFrameRate, Int32 frameRate)
        {
            FrameRate = frameRate;
            FrameRateString = strFrameRate;
        }

        public static ReadOnlyCollection<VideoFrameRate> VideoFrameRates
        {
            get
            {
                if (_videoFrameRateCollections == null)
                {
                    _lstVideoFrameRates = VideoFrameRate.GetCollection();
                    _videoFrameRateCollections = new ReadOnlyCollection<VideoFrameRate>(_lstVideoFrameRates);
                }
                return _videoFrameRateCollections;
            }
        }

        private static List<VideoFrameRate> GetCollection()
        {
            return new List<VideoFrameRate>()
            {
                VideoFrameRate.VideoFrameRateAuto,
                new VideoFrameRate("10 fps", 10),
                new VideoFrameRate("15 fps", 15),
                new VideoFrameRate("25 fps", 25),
                new VideoFrameRate("30 fps", 30)
            };
        }

        /// <summary>
        /// Returns the label, such as "25 fps", so the object shows that text when converted to a
        /// string.
        /// </summary>
        public override string ToString()
        {
            return this.FrameRateString;
        }

        public static VideoFrameRate VideoFrameRateAuto
        {
            get
            {
                return VideoFrameRate._videoFrameRateAuto;
            }
        }
    }
}
