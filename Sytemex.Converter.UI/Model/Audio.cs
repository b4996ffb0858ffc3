/*
 * Supplies the fixed option lists for audio conversion settings: bitrate, channel layout, encoder
 * and sample rate. Each class has a private constructor, so its only instances are the ones it
 * creates itself: one static Auto entry plus the entries its GetCollection builds. The public
 * static list property builds its list on the first read and keeps it in a static field. It then
 * hands out a ReadOnlyCollection over that list, so every caller gets the same wrapper and the
 * same instances. The Auto entry is the same object as the class's Auto property and always sits
 * first, so a selection can be tested against it by reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sytemex.Converter.UI.Model
{
    /// <summary>
    /// Pairs the label shown for an audio bitrate with its number.
    /// </summary>
    public class AudioBitrate
    {
        /// <summary>
        /// Created once with the type; GetCollection puts this same instance at index 0, not a
        /// copy, so comparing against AudioBitrateAuto by reference finds the Auto choice.
        /// </summary>
        private static AudioBitrate _audioBitrateAuto = new AudioBitrate("Auto", 0);
        private static List<AudioBitrate> _lstAudioBitrates = null;
        private static ReadOnlyCollection<AudioBitrate> _audioBitratesCollections = null;

        /// <summary>
        /// Internal, so only the label in BitrateString is public. 0 marks Auto; the listed values
        /// run from 32 to 192.
        /// </summary>
        internal Int32 Bitrate { get; private set; }

        public String BitrateString { get; private set; }

        private AudioBitrate(String strBitrate, Int32 bitrate)
        {
            Bitrate = bitrate;
            BitrateString = strBitrate;
        }

        public static ReadOnlyCollection<AudioBitrate> AudioBitrates
        {
            get
            {
                // The first read builds and caches the list; every later read returns that same
                // ReadOnlyCollection.
                if (_audioBitratesCollections == null)
                {
                    _lstAudioBitrates = AudioBitrate.GetCollection();
                    _audioBitratesCollections = new ReadOnlyCollection<AudioBitrate>(_lstAudioBitrates);
                }
                return _audioBitratesCollections;
            }
        }

        private static List<AudioBitrate> GetCollection()
        {
            // The order here is the order the options are offered in: Auto, then 32, 64, 128 and
            // 192.
            return new List<AudioBitrate>()
            {
                AudioBitrate.AudioBitrateAuto,
                new AudioBitrate("32", 32),
                new AudioBitrate("64", 64),
                new AudioBitrate("128", 128),
                new AudioBitrate("192", 192),
            };
        }

        public static AudioBitrate AudioBitrateAuto
        {
            get
            {
                return AudioBitrate._audioBitrateAuto;
            }
        }
    }

    /// <summary>
    /// Pairs a channel label with its channel count. Auto uses -1 rather than AudioBitrate's 0,
    /// which leaves 1 (Mono) and 2 (Stereo) as the only real counts.
    /// </summary>
    public class AudioChannel
    {
        /// <summary>
        /// The shared Auto instance, returned by AudioChannelAuto and placed first in the list.
        /// </summary>
        private static AudioChannel _audioChannelAuto = new AudioChannel("Auto", -1);
        private static List<AudioChannel> _lstAudioChannels = null;
        private static ReadOnlyCollection<AudioChannel> _audioChannelsCollections = null;

        public String ChannelType { get; private set; }

        public Int32 Channels { get; private set; }

        private AudioChannel(String strAudioChannel, Int32 channels)
        {
            ChannelType = strAudioChannel;
            Channels = channels;
        }

        public static ReadOnlyCollection<AudioChannel> AudioChannels
        {
            get
            {
                if (_audioChannelsCollections == null)
                {
                    _lstAudioChannels = AudioChannel.GetCollection();
                    _audioChannelsCollections = new ReadOnlyCollection<AudioChannel>(_lstAudioChannels);
                }
                return _audioChannelsCollections;
            }
        }

        private static List<AudioChannel> GetCollection()
        {
            return new List<AudioChannel>()
            {
                AudioChannel.AudioChannelAuto,
                new AudioChannel("Mono", 1),
                new AudioChannel("Stereo", 2)
            };
        }

        public static AudioChannel AudioChannelAuto
        {
            get
            {
                return AudioChannel._audioChannelAuto;
            }
        }
    }

    /// <summary>
    /// Maps a display name to an encoder value string. Auto resolves to libfaac, the same value as
    /// the AAC entry, so both give the same encoder value while staying distinct objects.
    /// </summary>
    public class AudioEncoder
    {
        private static AudioEncoder _audioEncoderAuto = new AudioEncoder("Auto", "libfaac");
        private static List<AudioEncoder> _lstAudioEncoders = null;
        private static ReadOnlyCollection<AudioEncoder> _audioEncodersCollections = null;

        public String AudioEncoderString { get; private set; }

        /// <summary>
        /// Unlike the other properties this has a public setter. The list entries are shared static
        /// instances, so changing the value here changes it for every holder of that entry.
        /// </summary>
        public String AudioEncoderValue { get; set; }

        private AudioEncoder(String strAudioEncoder, String audioEncoderValue)
        {
            AudioEncoderString = strAudioEncoder;
            AudioEncoderValue = audioEncoderValue;
        }

        public static ReadOnlyCollection<AudioEncoder> AudioEncoders
        {
            get
            {
                if (_audioEncodersCollections == null)
                {
                    _lstAudioEncoders = AudioEncoder.GetCollection();
                    _audioEncodersCollections = new ReadOnlyCollection<AudioEncoder>(_lstAudioEncoders);
                }
                return _audioEncodersCollections;
            }
        }

        private static List<AudioEncoder> GetCollection()
        {
            // Auto comes first, then AAC, AC3, FLAC and MP3 in this order.
            return new List<AudioEncoder>()
            {
                AudioEncoder.AudioEncoderAuto,
                new AudioEncoder("AAC", "libfaac"),
                new AudioEncoder("AC3", "ac3"),
                new AudioEncoder("FLAC", "flac"),
                new AudioEncoder("MP3", "libmp3lame")
            };
        }

        public static AudioEncoder AudioEncoderAuto
        {
            get
            {
                return AudioEncoder._audioEncoderAuto;
            }
        }
    }

    /// <summary>
    /// Pairs a sample-rate label with its number in hertz; Auto carries -1.
    /// </summary>
    public class AudioSampleRate
    {
        private static AudioSampleRate _audioSampleRateAuto = new AudioSampleRate("Auto", -1);
        private static List<AudioSampleRate> _lstAudioSampleRates = null;
        private static ReadOnlyCollection<AudioSampleRate> _audioAudioSampleRateCollections = null;

        /// <summary>
        /// Stored as Double although the constructor only takes whole Int32 values, so 44100
        /// becomes 44100.0 and Auto becomes -1.0.
        /// </summary>
        internal Double SampleRate { get; private set; }

        public String SampleRateString { get; private set; }

        private AudioSampleRate(String strSampleRate, Int32 sampleRate)
        {
            SampleRate = sampleRate;
            SampleRateString = strSampleRate;
        }

        public static ReadOnlyCollection<AudioSampleRate> AudioSampleRates
        {
            get
            {
                if (_audioAudioSampleRateCollections == null)
                {
                    _lstAudioSampleRates = AudioSampleRate.GetCollection();
                    _audioAudioSampleRateCollections = new ReadOnlyCollection<AudioSampleRate>(_lstAudioSampleRates);
                }
                return _audioAudioSampleRateCollections;
            }
        }

        private static List<AudioSampleRate> GetCollection()
        {
            // Auto, then the rates from lowest to highest: 8000, 11025, 22050 and 44100.
            return new List<AudioSampleRate>()
            {
                AudioSampleRate.AudioSampleRateAuto,
                new AudioSampleRate("8000", 8000),
                new AudioSampleRate("11025", 11025),
                new AudioSampleRate("22050", 22050),
                new AudioSampleRate("44100", 44100)
            };
        }

        public static AudioSampleRate AudioSampleRateAuto
        {
            get
            {
                return AudioSampleRate._audioSampleRateAuto;
            }
        }
    }
}
