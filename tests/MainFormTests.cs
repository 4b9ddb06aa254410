/*
 * Drives MainForm through its named controls: it fills the input and output boxes, clicks Convert,
 * then checks the counters, the message list, the written AVI and Log.txt. The converted file is
 * read back with HCW2Reader, and frame 0 is compared with a YV12 layout built from the same
 * HCW2Processor calls. A failing conversion must throw from the click and add no success message.
 */
namespace HCW2VideoDecoder.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class MainFormTests
    {
        /// <summary>
        /// 32x16 is two macroblocks across and one down; the arrays give one value per block, for
        /// Y, then U, then V.
        /// </summary>
        private static readonly byte[] Frame0 = TestAvi.Frame(32, 16, new[] { new byte[] { 20, 40 }, new byte[] { 60, 80 }, new byte[] { 100, 120 } });

        private static readonly byte[] Frame1 = TestAvi.Frame(32, 16, new[] { new byte[] { 30, 50 }, new byte[] { 70, 90 }, new byte[] { 110, 130 } });

        [Fact]
        public void ConvertWritesEachFrameAsYV12AndShowsTheCounts()
        {
            string outputFile = Path.GetTempFileName();

            using (MainForm form = OpenMainForm(TestAvi.Write(32, 16, Frame0, Frame1), outputFile))
            {
                Find<Button>(form, "btnConvert").PerformClick();

                Assert.Equal("2", Find<Label>(form, "lblFramesDetected").Text);
                Assert.Equal("2", Find<Label>(form, "lblFramesConverted").Text);
                Assert.Equal(new[] { "Conversion Started", "Conversion Finished Successfully" }, Find<ListBox>(form, "listBoxMessages").Items.Cast<string>());
            }

            // Reading the output with HCW2Reader checks the avih header and the movi chunks that
            // HCW2Converter wrote.
            HCW2Reader output = new HCW2Reader(outputFile, new ConversionStatus());
            output.IndexFrames();

            Assert.Equal(32, output.Width);
            Assert.Equal(16, output.Height);
            Assert.Equal(2, output.FrameIndex.Count);
            // The frame duration must pass unchanged from the input's avih to the output's.
            Assert.Equal(TestAvi.MicroSecPerFrame, HCW2Reader.GetDecodeHeader(outputFile).MicroSecPerFrame);

            // YV12 stores V before U, so the expected frame joins the luma, V and U planes in that
            // order.
            byte[] expected = HCW2Processor.GetYV12LumaPlane(HCW2Processor.GetPlaneY(Frame0, 32, 16), 32, 16)
                .Concat(HCW2Processor.GetYV12ChromaPlane(HCW2Processor.GetPlaneV(Frame0, 32, 16), 32, 16))
                .Concat(HCW2Processor.GetYV12ChromaPlane(HCW2Processor.GetPlaneU(Frame0, 32, 16), 32, 16))
                .ToArray();
            Assert.Equal(expected, output.ReadFrame(0));
        }

        [Fact]
        public void ConvertWithLogCheckedAppendsToLogTxtInTheCurrentFolder()
        {
            string currentDirectory = Environment.CurrentDirectory;
            // A fresh temporary folder as the current directory keeps Log.txt files from earlier
            // runs out of the check.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

            try
            {
                using (MainForm form = OpenMainForm(TestAvi.Write(32, 16, Frame0, Frame1), Path.GetTempFileName()))
                {
                    Find<CheckBox>(form, "chkLog").Checked = true;
                    Find<Button>(form, "btnConvert").PerformClick();
                }

                string log = File.ReadAllText("Log.txt");

                Assert.StartsWith("[Info] HCW2 Converter Log Entry Started\n", log);
                Assert.Contains("[Info] --- 2 HCW2 Frames Have Been Indexed Successfully ---\n", log);
            }
            finally
            {
                // Restoring the directory in finally keeps later tests unaffected even when an
                // assertion fails.
                Environment.CurrentDirectory = currentDirectory;
            }
        }

        [Fact]
        public void ConvertWithNoOutputFileFailsWithoutReportingSuccess()
        {
            // An empty output name makes the FileStream in HCW2Converter throw, and the click
            // passes the error on.
            using (MainForm form = OpenMainForm(TestAvi.Write(32, 16, Frame0), string.Empty))
            {
                Assert.ThrowsAny<Exception>(() => Find<Button>(form, "btnConvert").PerformClick());

                Assert.DoesNotContain("Conversion Finished Successfully", Find<ListBox>(form, "listBoxMessages").Items.Cast<string>());
            }
        }

        private static MainForm OpenMainForm(string inputFile, string outputFile)
        {
            MainForm form = new MainForm();
            form.Show();

            Find<TextBox>(form, "txtInputFile").Text = inputFile;
            Find<TextBox>(form, "txtOutputFile").Text = outputFile;
            return form;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested containers too; if no control has the name, indexing the empty
            // result throws.
            return (T)form.Controls.Find(name, true)[0];
        }
    }
}
