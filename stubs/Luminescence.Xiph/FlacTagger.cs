// Stand-in for the Luminescence.Xiph library's FlacTagger: reads the Vorbis comments of a FLAC file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Luminescence.Xiph
{
    /// <summary>
    /// Reads the FLAC metadata blocks in turn, stops at the Vorbis comment block and files each
    /// NAME=value comment under its name, ignoring case, so the indexer can return every value of a
    /// field.
    /// </summary>
    public class FlacTagger
    {
        private const int VorbisCommentBlockType = 4;

        private readonly Dictionary<string, List<string>> _fields =
            new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public FlacTagger(string fileName)
        {
            using (var reader = new BinaryReader(File.OpenRead(fileName)))
            {
                // A file without the "fLaC" marker has no fields.
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "fLaC")
                    return;

                bool lastBlock = false;

                while (!lastBlock)
                {
                    byte[] header = reader.ReadBytes(4);

                    if (header.Length < 4)
                        return;

                    lastBlock = (header[0] & 0x80) != 0;

                    int blockType = header[0] & 0x7F;
                    int blockLength = (header[1] << 16) | (header[2] << 8) | header[3];

                    byte[] block = reader.ReadBytes(blockLength);

                    if (blockType == VorbisCommentBlockType)
                    {
                        ReadVorbisComment(block);
                        return;
                    }
                }
            }
        }

        // The values of the field, or null when the file has no such field.
        public IEnumerable<string> this[string fieldName]
        {
            get
            {
                List<string> values;

                return _fields.TryGetValue(fieldName, out values) ? values : null;
            }
        }

        // Vorbis comment: vendor length + vendor, count, then count times (length + "NAME=value"); lengths little-endian, text UTF-8.
        private void ReadVorbisComment(byte[] block)
        {
            int position = 0;

            int vendorLength = BitConverter.ToInt32(block, position);
            position += 4 + vendorLength;

            int count = BitConverter.ToInt32(block, position);
            position += 4;

            for (int i = 0; i < count; i++)
            {
                int length = BitConverter.ToInt32(block, position);
                position += 4;

                string comment = Encoding.UTF8.GetString(block, position, length);
                position += length;

                int separator = comment.IndexOf('=');

                if (separator <= 0)
                    continue;

                string name = comment.Substring(0, separator);

                List<string> values;

                if (!_fields.TryGetValue(name, out values))
                {
                    values = new List<string>();
                    _fields.Add(name, values);
                }

                values.Add(comment.Substring(separator + 1));
            }
        }
    }
}
