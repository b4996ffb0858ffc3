// Stand-in for the CueSharp library's Track: a TRACK of a CUE sheet with its TITLE and INDEX lines.
using System;
using System.Collections.Generic;

namespace CueSharp
{
    public class Track
    {
        private readonly List<Index> _indices = new List<Index>();

        public string Title
        {
            get;
            set;
        }

        // The INDEX with this number; IndexOutOfRangeException when the track has none.
        public Index this[int number]
        {
            get
            {
                foreach (Index index in _indices)
                {
                    if (index.Number == number)
                        return index;
                }

                throw new IndexOutOfRangeException("The track has no INDEX " + number.ToString("00") + ".");
            }
        }

        internal void AddIndex(Index index)
        {
            _indices.Add(index);
        }
    }
}
