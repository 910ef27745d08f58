using System.Windows.Forms;

namespace I1UserInterface
{
    /// <summary>
    /// A small window with a running bar, shown while a request is in progress.
    /// </summary>
    public class Progress : Form
    {
        public Progress()
        {
            ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill };
            Controls.Add(bar);
            ClientSize = new System.Drawing.Size(300, 30);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Text = "Please wait...";
        }
    }
}
