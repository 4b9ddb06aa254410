/*
 * Checks HCW2Reader against small AVI files built by TestAvi. Indexing must find each frame chunk
 * that has data, report the count to ConversionStatus, and let ReadFrame return a frame's exact
 * bytes. A missing file must leave the index empty and log an error rather than throw.
 */
namespace HCW2VideoDecoder.Tests
{
    using System.Linq;
    using Xunit;

    public class HCW2ReaderTests
    {
        /// <summary>
        /// 384 bytes is one 16x16 frame: 256 luma bytes plus 128 chroma bytes. The bytes at each
        /// position add up to 255 mod 256 across the two frames, so the frames differ at every byte
        /// and a swapped index fails.
        /// </summary>
        private static readonly byte[] Frame0 = Enumerable.Range(0, 384).Select(i => (byte)i).ToArray();

        private static readonly byte[] Frame1 = Enumerable.Range(0, 384).Select(i => (byte)(255 - i)).ToArray();

        [Fact]
        public void IndexFramesFindsEveryFrameAndReadFrameReturnsItsBytes()
        {
            ConversionStatus status = new ConversionStatus();
            HCW2Reader reader = new HCW2Reader(TestAvi.Write(16, 16, Frame0, Frame1), status);

            reader.IndexFrames();

            Assert.Equal(16, reader.Width);
            Assert.Equal(16, reader.Height);
            Assert.Equal(2, reader.FrameIndex.Count);
            Assert.Equal(2, status.TotalFramesDetected);
            Assert.Equal(Frame0, reader.ReadFrame(0));
            Assert.Equal(Frame1, reader.ReadFrame(1));
        }

        [Fact]
        public void AnEmptyFrameChunkIsCountedButNotIndexed()
        {
            HCW2Reader reader = new HCW2Reader(TestAvi.Write(16, 16, Frame0, new byte[0], Frame1), new ConversionStatus());

            reader.IndexFrames();

            // The empty middle chunk counts toward FrameCount but gets no index entry, so index 1
            // is Frame1.
            Assert.Equal(3, reader.FrameCount);
            Assert.Equal(2, reader.FrameIndex.Count);
            Assert.Equal(Frame1, reader.ReadFrame(1));
        }

        [Fact]
        public void AMissingFileIndexesNoFramesAndLogsAnError()
        {
            ConversionStatus status = new ConversionStatus();
            HCW2Reader reader = new HCW2Reader("missing.avi", status);

            reader.IndexFrames();

            Assert.Empty(reader.FrameIndex);
            Assert.Contains(status.LogEntries, entry => entry.StartsWith("[Error]"));
        }
    }
}
