// Stand-in for the CueSharp library's Index: an INDEX line of a CUE sheet track (mm:ss:ff, 75 frames a second).
namespace CueSharp
{
    public class Index
    {
        public Index(int number, int minutes, int seconds, int frames)
        {
            Number = number;
            Minutes = minutes;
            Seconds = seconds;
            Frames = frames;
        }

        public int Number
        {
            get;
        }

        public int Minutes
        {
            get;
        }

        public int Seconds
        {
            get;
        }

        public int Frames
        {
            get;
        }
    }
}
