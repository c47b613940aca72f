/*
 * Shows a splash window. At Load it reads the image, sizes the borderless client area to it,
 * centres itself and starts a timer whose first tick stops the timer and closes the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DB
{
    /// <summary>
    /// Shows splash.jpg from the current directory, borderless and centred, and closes itself
    /// after about two seconds.
    /// </summary>
    public class SplashForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public PictureBox splashBox;
        public Timer closeTimer;

        public SplashForm()
        {
            InitializeComponent();
        }

        private void SplashForm_Load(object sender, EventArgs e)
        {
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // Read through memory so the file is not held open while the image is shown.
            splashBox.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes("splash.jpg")));
            // The size is set after the image is loaded and before centring, so CenterToScreen
            // uses the image's size and not the 400 by 300 design size.
            this.ClientSize = splashBox.Image.Size;
            this.CenterToScreen();
            closeTimer.Start();
        }

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before Close so it cannot tick a second time.
            closeTimer.Stop();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The image is created in Load and belongs only to this form, so it is disposed here
            // along with the form.
            if (disposing && splashBox.Image != null)
            {
                splashBox.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splashBox = new PictureBox();
            this.closeTimer = new Timer(this.components);
            this.SuspendLayout();
            this.splashBox.Dock = DockStyle.Fill;
            this.splashBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.closeTimer.Interval = 2000;
            this.closeTimer.Tick += new EventHandler(this.closeTimer_Tick);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(400, 300);
            this.Controls.Add(this.splashBox);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "SplashForm";
            this.Load += new EventHandler(this.SplashForm_Load);
            this.ResumeLayout(false);
        }
    }
}
