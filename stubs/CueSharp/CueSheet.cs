// Stand-in for the CueSharp library's CueSheet: reads the tracks (TITLE, INDEX) of a CUE sheet.
using System;
using System.Collections.Generic;
using System.IO;

namespace CueSharp
{
    public class CueSheet
    {
        private readonly Track[] _tracks;

        public CueSheet(string cueFilename)
            : this(File.ReadAllText(cueFilename), new[] { '\r', '\n' })
        {
        }

        public CueSheet(string cueString, char[] lineDelimiters)
        {
            var tracks = new List<Track>();

            foreach (string rawLine in cueString.Split(lineDelimiters, StringSplitOptions.RemoveEmptyEntries))
            {
                string line = rawLine.Trim();

                int space = line.IndexOf(' ');

                if (space < 0)
                    continue;

                string command = line.Substring(0, space).ToUpperInvariant();
                string value = line.Substring(space + 1).Trim();

                // In this stub a TITLE before the first TRACK is skipped and only TRACK, TITLE and
                // INDEX lines are read. CueSharp also keeps the sheet's own title and reads
                // PERFORMER and FILE lines.
                if (command == "TRACK")
                {
                    tracks.Add(new Track());
                }
                else if (tracks.Count > 0 && command == "TITLE")
                {
                    tracks[tracks.Count - 1].Title = value.Trim('"');
                }
                else if (tracks.Count > 0 && command == "INDEX")
                {
                    tracks[tracks.Count - 1].AddIndex(ParseIndex(value));
                }
            }

            _tracks = tracks.ToArray();
        }

        public Track[] Tracks
        {
            get { return _tracks; }
        }

        public Track this[int trackIndex]
        {
            get { return _tracks[trackIndex]; }
        }

        // "nn mm:ss:ff"
        private static Index ParseIndex(string value)
        {
            string[] parts = value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

            string[] time = parts[1].Split(':');

            return new Index(int.Parse(parts[0]), int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]));
        }
    }
}
