namespace HCW2VideoDecoder
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ConversionStatus m_conversionStatus = new ConversionStatus();

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnConvert = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnInputBrowse = new System.Windows.Forms.Button();
            this.btnOutputBrowse = new System.Windows.Forms.Button();
            this.lblInput = new System.Windows.Forms.Label();
            this.lblOutput = new System.Windows.Forms.Label();
            this.txtOutputFile = new System.Windows.Forms.TextBox();
            this.txtInputFile = new System.Windows.Forms.TextBox();
            this.lblFramesDetectedLabel = new System.Windows.Forms.Label();
            this.lblFramesConvertedLabel = new System.Windows.Forms.Label();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.listBoxMessages = new System.Windows.Forms.ListBox();
            this.lblFramesConverted = new System.Windows.Forms.Label();
            this.lblFramesDetected = new System.Windows.Forms.Label();
            this.btnView = new System.Windows.Forms.Button();
            this.chkLog = new System.Windows.Forms.CheckBox();
            this.panelStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(60, 69);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(84, 23);
            this.btnConvert.TabIndex = 0;
            this.btnConvert.Text = "Convert";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // btnInputBrowse
            // 
            this.btnInputBrowse.Location = new System.Drawing.Point(265, 12);
            this.btnInputBrowse.Name = "btnInputBrowse";
            this.btnInputBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnInputBrowse.TabIndex = 1;
            this.btnInputBrowse.Text = "Broswe";
            this.btnInputBrowse.UseVisualStyleBackColor = true;
            this.btnInputBrowse.Click += new System.EventHandler(this.btnInputBrowse_Click);
            // 
            // btnOutputBrowse
            // 
            this.btnOutputBrowse.Location = new System.Drawing.Point(265, 41);
            this.btnOutputBrowse.Name = "btnOutputBrowse";
            this.btnOutputBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnOutputBrowse.TabIndex = 2;
            this.btnOutputBrowse.Text = "Broswe";
            this.btnOutputBrowse.UseVisualStyleBackColor = true;
            this.btnOutputBrowse.Click += new System.EventHandler(this.btnOutputBrowse_Click);
            // 
            // lblInput
            // 
            this.lblInput.AutoSize = true;
            this.lblInput.Location = new System.Drawing.Point(12, 17);
            this.lblInput.Name = "lblInput";
            this.lblInput.Size = new System.Drawing.Size(34, 13);
            this.lblInput.TabIndex = 3;
            this.lblInput.Text = "Input:";
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(12, 46);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(42, 13);
            this.lblOutput.TabIndex = 4;
            this.lblOutput.Text = "Output:";
            // 
            // txtOutputFile
            // 
            this.txtOutputFile.Location = new System.Drawing.Point(60, 43);
            this.txtOutputFile.Name = "txtOutputFile";
            this.txtOutputFile.Size = new System.Drawing.Size(199, 20);
            this.txtOutputFile.TabIndex = 5;
            // 
            // txtInputFile
            // 
            this.txtInputFile.Location = new System.Drawing.Point(60, 14);
            this.txtInputFile.Name = "txtInputFile";
            this.txtInputFile.Size = new System.Drawing.Size(199, 20);
            this.txtInputFile.TabIndex = 6;
            // 
            // lblFramesDetectedLabel
            // 
            this.lblFramesDetectedLabel.AutoSize = true;
            this.lblFramesDetectedLabel.Location = new System.Drawing.Point(3, 11);
            this.lblFramesDetectedLabel.Name = "lblFramesDetectedLabel";
            this.lblFramesDetectedLabel.Size = new System.Drawing.Size(91, 13);
            this.lblFramesDetectedLabel.TabIndex = 7;
            this.lblFramesDetectedLabel.Text = "Frames Detected:";
            // 
            // lblFramesConvertedLabel
            // 
            this.lblFramesConvertedLabel.AutoSize = true;
            this.lblFramesConvertedLabel.Location = new System.Drawing.Point(151, 11);
            this.lblFramesConvertedLabel.Name = "lblFramesConvertedLabel";
            this.lblFramesConvertedLabel.Size = new System.Drawing.Size(96, 13);
            this.lblFramesConvertedLabel.TabIndex = 8;
            this.lblFramesConvertedLabel.Text = "Frames Converted:";
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.listBoxMessages);
            this.panelStatus.Controls.Add(this.lblFramesConverted);
            this.panelStatus.Controls.Add(this.lblFramesDetected);
            this.panelStatus.Controls.Add(this.lblFramesDetectedLabel);
            this.panelStatus.Controls.Add(this.lblFramesConvertedLabel);
            this.panelStatus.Location = new System.Drawing.Point(12, 98);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(328, 103);
            this.panelStatus.TabIndex = 9;
            this.panelStatus.Visible = false;
            // 
            // listBoxMessages
            // 
            this.listBoxMessages.FormattingEnabled = true;
            this.listBoxMessages.Location = new System.Drawing.Point(6, 39);
            this.listBoxMessages.Name = "listBoxMessages";
            this.listBoxMessages.Size = new System.Drawing.Size(319, 56);
            this.listBoxMessages.TabIndex = 10;
            // 
            // lblFramesConverted
            // 
            this.lblFramesConverted.AutoSize = true;
            this.lblFramesConverted.Location = new System.Drawing.Point(258, 11);
            this.lblFramesConverted.Name = "lblFramesConverted";
            this.lblFramesConverted.Size = new System.Drawing.Size(13, 13);
            this.lblFramesConverted.TabIndex = 10;
            this.lblFramesConverted.Text = "0";
            // 
            // lblFramesDetected
            // 
            this.lblFramesDetected.AutoSize = true;
            this.lblFramesDetected.Location = new System.Drawing.Point(110, 11);
            this.lblFramesDetected.Name = "lblFramesDetected";
            this.lblFramesDetected.Size = new System.Drawing.Size(13, 13);
            this.lblFramesDetected.TabIndex = 9;
            this.lblFramesDetected.Text = "0";
            // 
            // btnView
            // 
            this.btnView.Location = new System.Drawing.Point(175, 69);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(84, 23);
            this.btnView.TabIndex = 10;
            this.btnView.Text = "(View Source)";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // chkLog
            // 
            this.chkLog.AutoSize = true;
            this.chkLog.Location = new System.Drawing.Point(12, 73);
            this.chkLog.Name = "chkLog";
            this.chkLog.Size = new System.Drawing.Size(44, 17);
            this.chkLog.TabIndex = 11;
            this.chkLog.Text = "Log";
            this.chkLog.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 213);
            this.Controls.Add(this.chkLog);
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.txtInputFile);
            this.Controls.Add(this.txtOutputFile);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.lblInput);
            this.Controls.Add(this.btnOutputBrowse);
            this.Controls.Add(this.btnInputBrowse);
            this.Controls.Add(this.btnConvert);
            this.MaximumSize = new System.Drawing.Size(360, 240);
            this.MinimumSize = new System.Drawing.Size(360, 240);
            this.Name = "MainForm";
            this.Text = "HCW2 To YV12 Conversion";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button btnInputBrowse;
        private System.Windows.Forms.Button btnOutputBrowse;
        private System.Windows.Forms.Label lblInput;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.TextBox txtOutputFile;
        private System.Windows.Forms.TextBox txtInputFile;
        private System.Windows.Forms.Label lblFramesDetectedLabel;
        private System.Windows.Forms.Label lblFramesConvertedLabel;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Label lblFramesConverted;
        private System.Windows.Forms.Label lblFramesDetected;
        private System.Windows.Forms.ListBox listBoxMessages;
        private System.Windows.Forms.Button btnView;
        private System.Windows.Forms.CheckBox chkLog;
    }
}
