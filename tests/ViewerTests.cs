/*
 * Tests the Viewer and the decoding it draws with, by reading pixels from pictureTarget's bitmap.
 * Each test frame is 32x32, four flat macroblocks with one Y, U and V value apiece, so the middle
 * pixel of each block must equal YuvToRgb of that block's values. Other tests check paging, the
 * plane and decode toggles, HCW2Processor's block-to-raster order index by index, and YuvToRgb's
 * clamping.
 */
namespace HCW2VideoDecoder.Tests
{
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class ViewerTests
    {
        // Y, U and V of the four macroblocks of a 32x32 frame: top left, top right, bottom left,
        // bottom right.
        private static readonly byte[][] Frame1 = { new byte[] { 235, 16, 81, 145 }, new byte[] { 128, 128, 90, 54 }, new byte[] { 128, 128, 240, 34 } };

        /// <summary>
        /// Frame2 swaps the left and right blocks of each row, so every block's colour changes
        /// between the frames.
        /// </summary>
        private static readonly byte[][] Frame2 = { new byte[] { 16, 235, 145, 81 }, new byte[] { 128, 128, 54, 90 }, new byte[] { 128, 128, 34, 240 } };

        [Fact]
        public void ViewerDrawsEachMacroblockInPlaceAndPagesFrames()
        {
            using (Viewer viewer = OpenViewer())
            {
                AssertBlocks(viewer, Frame1);

                Find<Button>(viewer, "btnNextFrame").PerformClick();
                AssertBlocks(viewer, Frame2);

                Find<Button>(viewer, "btnPrevFrame").PerformClick();
                AssertBlocks(viewer, Frame1);
            }
        }

        [Fact]
        public void PlaneAndDecodeTogglesRedrawTheFrame()
        {
            using (Viewer viewer = OpenViewer())
            {
                Find<CheckBox>(viewer, "checkPlaneY").Checked = false;
                Assert.Equal(Color.FromArgb(255, 255, 255), Pixel(viewer, 8, 8));

                Find<CheckBox>(viewer, "checkPlaneY").Checked = true;
                // The expected colour also needs neutral chroma here: undecoded chroma row 4 is
                // pairs 64 to 79, chroma block 1, whose U and V are 128.
                Find<CheckBox>(viewer, "checkDecodeHCW2").Checked = false;

                // Undecoded, raster row 8 holds the top right macroblock's lines.
                Assert.Equal(ColorConversion.YuvToRgb(16, 128, 128), Pixel(viewer, 8, 8));
            }
        }

        [Fact]
        public void FrameIsSplitIntoPlanesAndDeblockedIntoRasterOrder()
        {
            // 48x32 is three macroblocks across and two down; every byte of the frame differs
            // from its neighbours.
            byte[] frame = Enumerable.Range(0, 48 * 32 * 3 / 2).Select(i => (byte)(i % 251)).ToArray();

            byte[] luma = HCW2Processor.GetYV12LumaPlane(HCW2Processor.GetPlaneY(frame, 48, 32), 48, 32);
            byte[] chromaU = HCW2Processor.GetYV12ChromaPlane(HCW2Processor.GetPlaneU(frame, 48, 32), 48, 32);
            byte[] chromaV = HCW2Processor.GetYV12ChromaPlane(HCW2Processor.GetPlaneV(frame, 48, 32), 48, 32);

            for (int y = 0; y < 32; y++)
            {
                for (int x = 0; x < 48; x++)
                {
                    // The expected byte is in macroblock (y/16)*3 + x/16 of 256 bytes, at line
                    // y%16 of 16 bytes. For x=20, y=5 that is 256 + 80 + 4 = 340.
                    Assert.Equal(frame[(((y / 16 * 3) + (x / 16)) * 256) + (y % 16 * 16) + (x % 16)], luma[(y * 48) + x]);
                }
            }

            for (int y = 0; y < 16; y++)
            {
                for (int x = 0; x < 24; x++)
                {
                    // Chroma blocks are 8 pairs by 8 lines, 64 pairs each, and three of them span
                    // the 24-wide chroma plane.
                    int pair = (((y / 8 * 3) + (x / 8)) * 64) + (y % 8 * 8) + (x % 8);

                    // After the 1536 luma bytes, U is the even byte of each pair and V the odd
                    // one.
                    Assert.Equal(frame[(48 * 32) + (pair * 2)], chromaU[(y * 24) + x]);
                    Assert.Equal(frame[(48 * 32) + (pair * 2) + 1], chromaV[(y * 24) + x]);
                }
            }
        }

        [Fact]
        public void YuvToRgbClampsAtBothEnds()
        {
            // Y 16 gives c=0, so every channel is 128>>8 = 0. Y 255 gives (298*239+128)>>8 = 278,
            // which is clamped to 255.
            Assert.Equal(Color.FromArgb(0, 0, 0), ColorConversion.YuvToRgb(16, 128, 128));
            Assert.Equal(Color.FromArgb(255, 255, 255), ColorConversion.YuvToRgb(255, 128, 128));
            // With c=65, d=-38 and e=112, red is 65306>>8 = 255, green is 2>>8 = 0, and blue is
            // -110>>8 = -1, which is clamped to 0.
            Assert.Equal(Color.FromArgb(255, 0, 0), ColorConversion.YuvToRgb(81, 90, 240));
        }

        private static Viewer OpenViewer()
        {
            HCW2Reader reader = new HCW2Reader(TestAvi.Write(32, 32, TestAvi.Frame(32, 32, Frame1), TestAvi.Frame(32, 32, Frame2)), new ConversionStatus());
            reader.IndexFrames();

            Viewer viewer = new Viewer(reader);
            viewer.Show();
            return viewer;
        }

        /// <summary>
        /// Looks at the middle of each macroblock, which holds the block's Y, U and V values.
        /// </summary>
        private static void AssertBlocks(Viewer viewer, byte[][] blocks)
        {
            for (int block = 0; block < 4; block++)
            {
                Color expected = ColorConversion.YuvToRgb(blocks[0][block], blocks[1][block], blocks[2][block]);

                // Block b sits at column b%2 and row b/2 of 16-pixel blocks, and adding 8 lands in
                // its middle: block 3 gives (24,24).
                Assert.Equal(expected, Pixel(viewer, (block % 2 * 16) + 8, (block / 2 * 16) + 8));
            }
        }

        private static Color Pixel(Viewer viewer, int x, int y)
        {
            return ((Bitmap)Find<PictureBox>(viewer, "pictureTarget").Image).GetPixel(x, y);
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }
    }
}
