/*
 * Small always-on-top form with a fixed single border and no control box, showing centred status
 * text that fills it. SetStatusInfo replaces that text.
 */
using System.Drawing;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Borderless splash form that shows what the program is loading.
    /// </summary>
    public class LoadingForm : Form, ISplashForm
    {
        private readonly Label statusInfo = new Label();

        public LoadingForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            // TopMost keeps the form above other windows while loading runs.
            TopMost = true;
            ClientSize = new Size(360, 70);
            statusInfo.Dock = DockStyle.Fill;
            statusInfo.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(statusInfo);
        }

        /// <summary>
        /// Replaces the whole text; nothing is appended.
        /// </summary>
        public void SetStatusInfo(string NewStatusInfo)
        {
            statusInfo.Text = NewStatusInfo;
        }
    }
}
