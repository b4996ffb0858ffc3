using System;

namespace Sytemex.Converter.UI.Model
{
    /// <summary>
    /// Fits a picture into a recommended frame; OutputVideoOptions pads the rest.
    /// </summary>
    internal static class ScalingModule
    {
        /// <summary>
        /// The width x height picture scaled to fit inside the recommended frame with its aspect
        /// kept, e.g. 1280x720 into 640x480 gives 640x360. Sides are made even, as the encoders
        /// need for 4:2:0 pictures. An unknown source size (0) gives the recommended frame.
        /// </summary>
        internal static FrameSize Scale(int recommendedWidth, int recommendedHeight, int width, int height)
        {
            if (width <= 0 || height <= 0)
                return new FrameSize(recommendedWidth, recommendedHeight);

            int newWidth;
            int newHeight;

            // Compared crosswise to stay in integers: the source is wider than the frame when
            // width / height > recommendedWidth / recommendedHeight.
            if ((long)width * recommendedHeight >= (long)recommendedWidth * height)
            {
                newWidth = recommendedWidth;
                newHeight = (int)Math.Round((double)recommendedWidth * height / width);
            }
            else
            {
                newHeight = recommendedHeight;
                newWidth = (int)Math.Round((double)recommendedHeight * width / height);
            }

            return new FrameSize(newWidth - newWidth % 2, newHeight - newHeight % 2);
        }
    }
}
