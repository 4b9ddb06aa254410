/*
 * Modal form that shows one indexed frame at a time as an RGB bitmap, using an HCW2Reader that has
 * already run IndexFrames. Load, the Draw button, the previous and next buttons and each checkbox
 * all call DrawTarget. DrawTarget reads the frame named in the text box and splits it into Y, U
 * and V planes through HCW2Processor. It can replace unchecked planes with flat values and can
 * apply the HCW2 plane transforms. It then converts each pixel with ColorConversion.YuvToRgb. The
 * frame index text box is the form's only navigation state.
 */
namespace HCW2VideoDecoder
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class Viewer : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PictureBox pictureTarget;
        private System.Windows.Forms.Button btnDraw;
        private System.Windows.Forms.Button btnNextFrame;
        private System.Windows.Forms.Button btnPrevFrame;
        private System.Windows.Forms.TextBox txtFrameIndex;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkPlaneY;
        private System.Windows.Forms.CheckBox checkPlaneU;
        private System.Windows.Forms.CheckBox checkPlaneV;
        private CheckBox checkDecodeHCW2;

        private HCW2Reader m_reader;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.pictureTarget = new System.Windows.Forms.PictureBox();
            this.btnDraw = new System.Windows.Forms.Button();
            this.btnNextFrame = new System.Windows.Forms.Button();
            this.btnPrevFrame = new System.Windows.Forms.Button();
            this.txtFrameIndex = new System.Windows.Forms.TextBox();
            this.checkPlaneY = new System.Windows.Forms.CheckBox();
            this.checkPlaneU = new System.Windows.Forms.CheckBox();
            this.checkPlaneV = new System.Windows.Forms.CheckBox();
            this.checkDecodeHCW2 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureTarget)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureTarget
            // 
            this.pictureTarget.Location = new System.Drawing.Point(12, 12);
            this.pictureTarget.Name = "pictureTarget";
            this.pictureTarget.Size = new System.Drawing.Size(720, 576);
            this.pictureTarget.TabIndex = 1;
            this.pictureTarget.TabStop = false;
            // 
            // btnDraw
            // 
            this.btnDraw.Location = new System.Drawing.Point(752, 39);
            this.btnDraw.Name = "btnDraw";
            this.btnDraw.Size = new System.Drawing.Size(113, 28);
            this.btnDraw.TabIndex = 4;
            this.btnDraw.Text = "Draw";
            this.btnDraw.UseVisualStyleBackColor = true;
            this.btnDraw.Click += new System.EventHandler(this.btnDraw_Click);
            // 
            // btnNextFrame
            // 
            this.btnNextFrame.Location = new System.Drawing.Point(837, 13);
            this.btnNextFrame.Name = "btnNextFrame";
            this.btnNextFrame.Size = new System.Drawing.Size(28, 20);
            this.btnNextFrame.TabIndex = 17;
            this.btnNextFrame.Text = ">";
            this.btnNextFrame.UseVisualStyleBackColor = true;
            this.btnNextFrame.Click += new System.EventHandler(this.btnNextFrame_Click);
            // 
            // btnPrevFrame
            // 
            this.btnPrevFrame.Location = new System.Drawing.Point(752, 13);
            this.btnPrevFrame.Name = "btnPrevFrame";
            this.btnPrevFrame.Size = new System.Drawing.Size(28, 20);
            this.btnPrevFrame.TabIndex = 16;
            this.btnPrevFrame.Text = "<";
            this.btnPrevFrame.UseVisualStyleBackColor = true;
            this.btnPrevFrame.Click += new System.EventHandler(this.btnPrevFrame_Click);
            // 
            // txtFrameIndex
            // 
            this.txtFrameIndex.Location = new System.Drawing.Point(785, 13);
            this.txtFrameIndex.Name = "txtFrameIndex";
            this.txtFrameIndex.Size = new System.Drawing.Size(50, 20);
            this.txtFrameIndex.TabIndex = 15;
            this.txtFrameIndex.Text = "0";
            // 
            // checkPlaneY
            // 
            this.checkPlaneY.AutoSize = true;
            this.checkPlaneY.Checked = true;
            this.checkPlaneY.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPlaneY.Location = new System.Drawing.Point(752, 231);
            this.checkPlaneY.Name = "checkPlaneY";
            this.checkPlaneY.Size = new System.Drawing.Size(63, 17);
            this.checkPlaneY.TabIndex = 19;
            this.checkPlaneY.Text = "Plane Y";
            this.checkPlaneY.UseVisualStyleBackColor = true;
            this.checkPlaneY.CheckedChanged += new System.EventHandler(this.checkPlaneY_CheckedChanged);
            // 
            // checkPlaneU
            // 
            this.checkPlaneU.AutoSize = true;
            this.checkPlaneU.Checked = true;
            this.checkPlaneU.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPlaneU.Location = new System.Drawing.Point(752, 254);
            this.checkPlaneU.Name = "checkPlaneU";
            this.checkPlaneU.Size = new System.Drawing.Size(64, 17);
            this.checkPlaneU.TabIndex = 20;
            this.checkPlaneU.Text = "Plane U";
            this.checkPlaneU.UseVisualStyleBackColor = true;
            this.checkPlaneU.CheckedChanged += new System.EventHandler(this.checkPlaneU_CheckedChanged);
            // 
            // checkPlaneV
            // 
            this.checkPlaneV.AutoSize = true;
            this.checkPlaneV.Checked = true;
            this.checkPlaneV.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPlaneV.Location = new System.Drawing.Point(752, 277);
            this.checkPlaneV.Name = "checkPlaneV";
            this.checkPlaneV.Size = new System.Drawing.Size(63, 17);
            this.checkPlaneV.TabIndex = 21;
            this.checkPlaneV.Text = "Plane V";
            this.checkPlaneV.UseVisualStyleBackColor = true;
            this.checkPlaneV.CheckedChanged += new System.EventHandler(this.checkPlaneV_CheckedChanged);
            // 
            // checkDecodeHCW2
            // 
            this.checkDecodeHCW2.AutoSize = true;
            this.checkDecodeHCW2.Checked = true;
            this.checkDecodeHCW2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkDecodeHCW2.Location = new System.Drawing.Point(752, 194);
            this.checkDecodeHCW2.Name = "checkDecodeHCW2";
            this.checkDecodeHCW2.Size = new System.Drawing.Size(99, 17);
            this.checkDecodeHCW2.TabIndex = 22;
            this.checkDecodeHCW2.Text = "Decode HCW2";
            this.checkDecodeHCW2.UseVisualStyleBackColor = true;
            this.checkDecodeHCW2.CheckedChanged += new System.EventHandler(this.checkDecodeHCW2_CheckedChanged);
            // 
            // Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(892, 593);
            this.Controls.Add(this.checkDecodeHCW2);
            this.Controls.Add(this.checkPlaneV);
            this.Controls.Add(this.checkPlaneU);
            this.Controls.Add(this.checkPlaneY);
            this.Controls.Add(this.btnNextFrame);
            this.Controls.Add(this.btnPrevFrame);
            this.Controls.Add(this.txtFrameIndex);
            this.Controls.Add(this.btnDraw);
            this.Controls.Add(this.pictureTarget);
            this.MaximumSize = new System.Drawing.Size(900, 620);
            this.MinimumSize = new System.Drawing.Size(900, 620);
            this.Name = "Viewer";
            this.Text = "Viewer";
            this.Load += new System.EventHandler(this.Viewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureTarget)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public Viewer(HCW2Reader reader)
        {
            InitializeComponent();

            // Must be set before the form loads, because Load draws through m_reader at once.
            m_reader = reader;
        }

        private void Viewer_Load(object sender, EventArgs e)
        {
            // Draws the frame named by the text box when the form opens, which is frame 0 at
            // first.
            DrawTarget();
        }

        /// <summary>
        /// Draws the frame named by the text box. Non-numeric text makes Convert.ToInt32 throw. A
        /// negative index, or one at or past FrameIndex.Count, draws nothing and leaves the previous
        /// image in place.
        /// </summary>
        private void DrawTarget()
        {
            // Get requested frame index
            int frameIndex = Convert.ToInt32(txtFrameIndex.Text);

            // Bounded by FrameIndex.Count, not FrameCount, because only non-empty chunks can be
            // read.
            if (frameIndex >= 0 && frameIndex < m_reader.FrameIndex.Count)
            {
                // Read in the frame at the given index
                byte[] frameBuffer = m_reader.ReadFrame(frameIndex);

                // These are determined from the video resolution at decoding the header
                int frameWidth = m_reader.Width;
                int frameHeight = m_reader.Height;

                // The width and height are handy when we get the luma and chroma planes from the frame buffer
                byte[] lumaPlane;
                if (checkPlaneY.Checked)
                {
                    lumaPlane = HCW2Processor.GetPlaneY(frameBuffer, frameWidth, frameHeight);
                }
                else
                {
                    // A hidden luma plane is filled with 0xFF.
                    lumaPlane = new byte[frameWidth * frameHeight];

                    for (int index = 0; index < (frameWidth * frameHeight); index++)
                    {
                        lumaPlane[index] = 0xFF;
                    }
                }

                byte[] chromaUPlane;
                if (checkPlaneU.Checked)
                {
                    chromaUPlane = HCW2Processor.GetPlaneU(frameBuffer, frameWidth, frameHeight);
                }
                else
                {
                    // A hidden chroma plane holds a quarter as many samples as luma (4:2:0), for
                    // example 720*576/4 = 103680, all set to 0x80, the neutral midpoint of 8-bit
                    // chroma.
                    chromaUPlane = new byte[(frameWidth * frameHeight) / 4];

                    for (int index = 0; index < ((frameWidth * frameHeight) / 4); index++)
                    {
                        chromaUPlane[index] = 0x80;
                    }
                }

                byte[] chromaVPlane;
                if (checkPlaneV.Checked)
                {
                    chromaVPlane = HCW2Processor.GetPlaneV(frameBuffer, frameWidth, frameHeight);
                }
                else
                {
                    chromaVPlane = new byte[(frameWidth * frameHeight) / 4];

                    for (int index = 0; index < ((frameWidth * frameHeight) / 4); index++)
                    {
                        chromaVPlane[index] = 0x80;
                    }
                }

                // Substitution happens before decoding, so hidden planes also pass through the
                // HCW2 transforms. Unchecked, the planes are shown as they were read.
                if (checkDecodeHCW2.Checked)
                {   // Modify the planes as required by this specific video format
                    lumaPlane = HCW2Processor.GetYV12LumaPlane(lumaPlane, frameWidth, frameHeight);
                    chromaUPlane = HCW2Processor.GetYV12ChromaPlane(chromaUPlane, frameWidth, frameHeight);
                    chromaVPlane = HCW2Processor.GetYV12ChromaPlane(chromaVPlane, frameWidth, frameHeight);
                }

                // Draw the YUV data using GDI+ Graphics to a Bitmap
                Bitmap targetBitmap = new Bitmap(frameWidth, frameHeight);

                for (int y = 0; y < frameHeight; y++)
                {
                    for (int x = 0; x < frameWidth; x++)
                    {
                        // Convert the plane data into an array of RGB colors
                        Color pixelColor = ColorConversion.YuvToRgb(lumaPlane[y * frameWidth + x], chromaUPlane[(y / 2 * frameWidth / 2) + (x / 2)], chromaVPlane[(y / 2 * frameWidth / 2) + (x / 2)]);

                        targetBitmap.SetPixel(x, y, pixelColor);
                    }
                }

                // The bitmap shown before is disposed once the new one replaces it.
                using (pictureTarget.Image)
                {
                    pictureTarget.Image = targetBitmap;
                }
            }
        }

        private void btnDraw_Click(object sender, EventArgs e)
        {
            DrawTarget();
        }

        private void btnDrawSource_Click(object sender, EventArgs e)
        {
        }

        private void btnPrevFrame_Click(object sender, EventArgs e)
        {
            int frameIndex = Convert.ToInt32(txtFrameIndex.Text);

            // Stops at 0, so the index never goes negative from this button.
            if (frameIndex > 0)
            {
                frameIndex--;

                txtFrameIndex.Text = frameIndex.ToString();

                DrawTarget();
            }
        }

        private void btnNextFrame_Click(object sender, EventArgs e)
        {
            int frameIndex = Convert.ToInt32(txtFrameIndex.Text);

            // There is no upper bound here; past the last indexed frame the text still advances
            // but DrawTarget draws nothing and leaves the last image.
            frameIndex++;

            txtFrameIndex.Text = frameIndex.ToString();

            DrawTarget();
        }

        private void checkPlaneY_CheckedChanged(object sender, EventArgs e)
        {
            // Each checkbox redraws the current frame at once, so toggling a plane re-reads the
            // frame from disk.
            DrawTarget();
        }

        private void checkPlaneU_CheckedChanged(object sender, EventArgs e)
        {
            DrawTarget();
        }

        private void checkPlaneV_CheckedChanged(object sender, EventArgs e)
        {
            DrawTarget();
        }

        private void checkDecodeHCW2_CheckedChanged(object sender, EventArgs e)
        {
            DrawTarget();
        }
    }
}
