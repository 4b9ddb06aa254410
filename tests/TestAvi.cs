// The forms share one display, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace HCW2VideoDecoder.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Writes small HCW2 AVI files: RIFF "AVI " with hdrl/avih, an odd-length chunk, then movi
    /// with one 00dc chunk a frame.
    /// </summary>
    internal static class TestAvi
    {
        public const int MicroSecPerFrame = 40000;

        public static string Write(int width, int height, params byte[][] frames)
        {
            byte[] avih = new byte[56];
            BitConverter.GetBytes(MicroSecPerFrame).CopyTo(avih, 0);
            BitConverter.GetBytes(width).CopyTo(avih, 32);
            BitConverter.GetBytes(height).CopyTo(avih, 36);

            byte[] body = Ascii("AVI ")
                .Concat(List("hdrl", Chunk("avih", avih)))
                .Concat(Chunk("strn", Ascii("odd")))
                .Concat(List("movi", frames.SelectMany(frame => Chunk("00dc", frame)).ToArray()))
                .ToArray();

            string fileName = Path.GetTempFileName();
            File.WriteAllBytes(fileName, Chunk("RIFF", body));
            return fileName;
        }

        /// <summary>
        /// An HCW2 frame in which luma macroblock b holds blocks[0][b] and chroma block b the pair
        /// blocks[1][b], blocks[2][b]: Y, U and V.
        /// </summary>
        public static byte[] Frame(int width, int height, byte[][] blocks)
        {
            byte[] frame = new byte[width * height * 3 / 2];

            for (int index = 0; index < width * height; index++)
            {
                frame[index] = blocks[0][index / 256];
            }

            for (int pair = 0; pair < width * height / 4; pair++)
            {
                frame[(width * height) + (pair * 2)] = blocks[1][pair / 64];
                frame[(width * height) + (pair * 2) + 1] = blocks[2][pair / 64];
            }

            return frame;
        }

        private static byte[] List(string listType, byte[] contents)
        {
            return Chunk("LIST", Ascii(listType).Concat(contents).ToArray());
        }

        private static byte[] Chunk(string fourCC, byte[] data)
        {
            return Ascii(fourCC).Concat(BitConverter.GetBytes(data.Length)).Concat(data).Concat(new byte[data.Length % 2]).ToArray();
        }

        private static byte[] Ascii(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }
    }
}
