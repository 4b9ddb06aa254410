namespace HCW2VideoDecoder
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Turns an HCW2 AVI into an AVI of one YV12 video stream. Errors are not caught here, so the
    /// main window reports no success after a failure.
    /// </summary>
    public static class HCW2Converter
    {
        private const int AVIF_HASINDEX = 0x10;

        private const int AVIIF_KEYFRAME = 0x10;

        public static void ConvertHCW2ToYV12(string inputFileName, string outputFileName, ConversionStatus conversionStatus)
        {
            HCW2Reader reader = new HCW2Reader(inputFileName, conversionStatus);

            reader.IndexFrames();

            int microSecPerFrame = HCW2Reader.GetDecodeHeader(inputFileName).MicroSecPerFrame;

            int width = reader.Width;
            int height = reader.Height;
            int frameSize = (width * height * 3) / 2;
            int frameCount = reader.FrameIndex.Count;

            // Every frame chunk is 8 header bytes and one YV12 frame; every index entry 16 bytes.
            int strlSize = 4 + (8 + 56) + (8 + 40);
            int hdrlSize = 4 + (8 + 56) + (8 + strlSize);
            int moviSize = 4 + (frameCount * (8 + frameSize));
            int idx1Size = frameCount * 16;

            BinaryWriter writer = new BinaryWriter(new FileStream(outputFileName, FileMode.Create, FileAccess.Write));

            WriteFourCC(writer, "RIFF");
            writer.Write(4 + (8 + hdrlSize) + (8 + moviSize) + (8 + idx1Size));
            WriteFourCC(writer, "AVI ");

            WriteFourCC(writer, "LIST");
            writer.Write(hdrlSize);
            WriteFourCC(writer, "hdrl");

            // Main AVI header
            WriteFourCC(writer, "avih");
            writer.Write(56);
            writer.Write(microSecPerFrame);
            writer.Write(0);                    // max bytes per second
            writer.Write(0);                    // padding granularity
            writer.Write(AVIF_HASINDEX);
            writer.Write(frameCount);
            writer.Write(0);                    // initial frames
            writer.Write(1);                    // streams
            writer.Write(frameSize);            // suggested buffer size
            writer.Write(width);
            writer.Write(height);
            writer.Write(new byte[16]);         // reserved

            WriteFourCC(writer, "LIST");
            writer.Write(strlSize);
            WriteFourCC(writer, "strl");

            // Stream header: one frame every microSecPerFrame microseconds
            WriteFourCC(writer, "strh");
            writer.Write(56);
            WriteFourCC(writer, "vids");
            WriteFourCC(writer, "YV12");
            writer.Write(0);                    // flags
            writer.Write(0);                    // priority and language
            writer.Write(0);                    // initial frames
            writer.Write(microSecPerFrame);     // scale
            writer.Write(1000000);              // rate
            writer.Write(0);                    // start
            writer.Write(frameCount);           // length
            writer.Write(frameSize);            // suggested buffer size
            writer.Write(-1);                   // quality
            writer.Write(0);                    // sample size
            writer.Write((short)0);             // frame rectangle
            writer.Write((short)0);
            writer.Write((short)width);
            writer.Write((short)height);

            // Stream format: BITMAPINFOHEADER
            WriteFourCC(writer, "strf");
            writer.Write(40);
            writer.Write(40);
            writer.Write(width);
            writer.Write(height);
            writer.Write((short)1);             // planes
            writer.Write((short)12);            // bits per pixel
            WriteFourCC(writer, "YV12");
            writer.Write(frameSize);
            writer.Write(new byte[16]);         // resolution and colour table

            WriteFourCC(writer, "LIST");
            writer.Write(moviSize);
            WriteFourCC(writer, "movi");

            for (int frameIndex = 0; frameIndex < frameCount; frameIndex++)
            {
                byte[] frame = reader.ReadFrame(frameIndex);

                WriteFourCC(writer, "00dc");
                writer.Write(frameSize);

                // YV12 holds the Y plane, then V, then U
                writer.Write(HCW2Processor.GetYV12LumaPlane(HCW2Processor.GetPlaneY(frame, width, height), width, height));
                writer.Write(HCW2Processor.GetYV12ChromaPlane(HCW2Processor.GetPlaneV(frame, width, height), width, height));
                writer.Write(HCW2Processor.GetYV12ChromaPlane(HCW2Processor.GetPlaneU(frame, width, height), width, height));

                conversionStatus.TotalFramesConverted += 1;
            }

            // Index: each chunk's offset counts from the movi list type
            WriteFourCC(writer, "idx1");
            writer.Write(idx1Size);

            for (int frameIndex = 0; frameIndex < frameCount; frameIndex++)
            {
                WriteFourCC(writer, "00dc");
                writer.Write(AVIIF_KEYFRAME);
                writer.Write(4 + (frameIndex * (8 + frameSize)));
                writer.Write(frameSize);
            }

            writer.Close();
        }

        private static void WriteFourCC(BinaryWriter writer, string fourCC)
        {
            writer.Write(Encoding.ASCII.GetBytes(fourCC));
        }
    }
}
