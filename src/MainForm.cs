/*
 * Main window that lets the user pick input and output AVI files, then either converts them or
 * opens the frame viewer. The window shows progress from the shared ConversionStatus declared in
 * the designer part. Conversion and indexing run on the UI thread, and UpdateStatus, raised
 * through StatusChangedEvent, copies counters and pending messages into the controls and pumps
 * window messages. When Log is checked, the accumulated log entries are appended to Log.txt after
 * each run.
 */
namespace HCW2VideoDecoder
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
   
    public partial class MainForm : Form
    {
        public MainForm()
        {
            this.InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The subscription is made in Load, so status changes raised before the form has
            // loaded do not update the controls.
            m_conversionStatus.StatusChangedEvent += new ConversionStatus.StatusChangedDelegate(ConversionStatus_StatusChangedEvent);
        }

        private void btnInputBrowse_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.DefaultExt = "avi";
            this.openFileDialog1.Filter = "AVI files (*.avi)|*.avi";
            this.openFileDialog1.Multiselect = false;
            this.openFileDialog1.ReadOnlyChecked = true;
            this.openFileDialog1.RestoreDirectory = true;
            this.openFileDialog1.Title = "Choose Input AVI File";
            this.openFileDialog1.ShowDialog();
        }

        private void btnOutputBrowse_Click(object sender, EventArgs e)
        {
            this.saveFileDialog1.DefaultExt = "avi";
            this.saveFileDialog1.Filter = "AVI files (*.avi)|*.avi";
            this.saveFileDialog1.RestoreDirectory = true;
            this.saveFileDialog1.Title = "Choose Output AVI File";
            this.saveFileDialog1.ShowDialog();
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            this.panelStatus.Visible = true;

            // Counters are reset for each run because the same status object is reused.
            m_conversionStatus.TotalFramesDetected = 0;
            m_conversionStatus.TotalFramesConverted = 0;

            m_conversionStatus.AddMessage("Conversion Started");

            // Blocks until the conversion returns; the form stays responsive only through the
            // DoEvents call in UpdateStatus.
            HCW2Converter.ConvertHCW2ToYV12(this.txtInputFile.Text, this.txtOutputFile.Text, m_conversionStatus);

            // Reached only if the conversion call returns without throwing.
            m_conversionStatus.AddMessage("Conversion Finished Successfully");

            if (chkLog.Checked)
            {
                this.WriteLogEntries();
            }
        }

        private void ConversionStatus_StatusChangedEvent()
        {
            this.UpdateStatus();
        }

        public void UpdateStatus()
        {
            // Status events may come from another thread, so the call is marshalled to the UI
            // thread and the same method runs again there.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.UpdateStatus));
            }
            else
            {
                this.lblFramesDetected.Text = m_conversionStatus.TotalFramesDetected.ToString();
                this.lblFramesConverted.Text = m_conversionStatus.TotalFramesConverted.ToString();

                // Messages are moved into the list box and then cleared, so each is shown once.
                foreach (string message in this.m_conversionStatus.Messages)
                {
                    listBoxMessages.Items.Add(message);
                }

                m_conversionStatus.Messages.Clear();

                // Lets pending paint and input messages run while the long synchronous work on
                // this thread continues.
                Application.DoEvents();
            }
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            this.txtInputFile.Text = openFileDialog1.FileName;
        }

        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            this.txtOutputFile.Text = saveFileDialog1.FileName;
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            this.panelStatus.Visible = true;

            m_conversionStatus.TotalFramesDetected = 0;
            m_conversionStatus.TotalFramesConverted = 0;

            // Open up the HCW2.avi file
            HCW2Reader reader = new HCW2Reader(this.txtInputFile.Text, m_conversionStatus);

            // Index the video frames so we can view them later on
            reader.IndexFrames();

            if (chkLog.Checked)
            {
                this.WriteLogEntries();
            }

            // Create a form the view the frames on
            Viewer viewer = new Viewer(reader);
            viewer.ShowDialog();
        }

        private void WriteLogEntries()
        {
            // Written to the process's current directory, which may not be the program's own
            // folder.
            string fileName = string.Format("{0}\\Log.txt", Environment.CurrentDirectory);
            StringBuilder builder = new StringBuilder();
            builder.Append("[Info] HCW2 Converter Log Entry Started\n");

            foreach (string message in m_conversionStatus.LogEntries)
            {
                builder.Append(message);
                builder.Append("\n");
            }
            
            FileInfo info = new FileInfo(fileName);

            // Append creates the file if it is missing; each call adds a new block that starts
            // with the header line.
            FileStream stream = info.Open(FileMode.Append, FileAccess.Write);

            // Encoding.UTF8.GetBytes writes no byte-order mark, so appended blocks do not add
            // stray marks partway through the file.
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(builder.ToString());

            stream.Write(buffer, 0, buffer.Length);

            stream.Close();
        }
    }
}
