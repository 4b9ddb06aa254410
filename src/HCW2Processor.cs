namespace HCW2VideoDecoder
{
    using System;

    /// <summary>
    /// Splits an HCW2 frame into its planes and puts them in raster order. A frame is the luma
    /// plane in 16x16 blocks, then the chroma plane of U,V pairs (U first) in blocks of 8 pairs
    /// by 8 lines; blocks run left to right, then top to bottom, each sent line by line.
    /// </summary>
    public static class HCW2Processor
    {
        public static byte[] GetPlaneY(byte[] frame, int width, int height)
        {
            byte[] plane = new byte[width * height];

            Array.Copy(frame, plane, plane.Length);

            return plane;
        }

        public static byte[] GetPlaneU(byte[] frame, int width, int height)
        {
            return GetChromaSamples(frame, width, height, 0);
        }

        public static byte[] GetPlaneV(byte[] frame, int width, int height)
        {
            return GetChromaSamples(frame, width, height, 1);
        }

        public static byte[] GetYV12LumaPlane(byte[] plane, int width, int height)
        {
            return ToRaster(plane, width, height, 16);
        }

        /// <summary>
        /// Width and height are the frame's; the chroma plane is half of each.
        /// </summary>
        public static byte[] GetYV12ChromaPlane(byte[] plane, int width, int height)
        {
            return ToRaster(plane, width / 2, height / 2, 8);
        }

        /// <summary>
        /// Takes every second byte of the chroma plane, from pairOffset on: 0 for U, 1 for V.
        /// </summary>
        private static byte[] GetChromaSamples(byte[] frame, int width, int height, int pairOffset)
        {
            byte[] plane = new byte[(width * height) / 4];

            for (int index = 0; index < plane.Length; index++)
            {
                plane[index] = frame[(width * height) + (index * 2) + pairOffset];
            }

            return plane;
        }

        private static byte[] ToRaster(byte[] blocks, int width, int height, int blockSize)
        {
            byte[] raster = new byte[width * height];
            int blockIndex = 0;

            for (int blockTop = 0; blockTop < height; blockTop += blockSize)
            {
                for (int blockLeft = 0; blockLeft < width; blockLeft += blockSize)
                {
                    for (int line = 0; line < blockSize; line++)
                    {
                        Array.Copy(blocks, blockIndex, raster, ((blockTop + line) * width) + blockLeft, blockSize);

                        blockIndex += blockSize;
                    }
                }
            }

            return raster;
        }
    }
}
