using System.Drawing;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// A static wrapper to display a MessageBox in the foreground
    /// </summary>
    public class TopMostMessageBox
    {
        /// <summary>
        /// Shows a MessageBox in the foreground
        /// </summary>
        /// <param name="message">Message</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(string message)
        {
            return Show(message, string.Empty, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Shows a MessageBox in the foreground
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="title">Title</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(string message, string title)
        {
            return Show(message, title, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Shows a MessageBox in the foreground
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="title">Title</param>
        /// <param name="buttons">MessageBox style</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
        {
            // The helper form is created per call and disposed once the box closes, so no hidden
            // window outlives the dialog.
            Form form = CreateForm();

            // Passing the topmost helper form as owner is what keeps the message box in front of
            // other windows.
            DialogResult result = MessageBox.Show(
                form, message, title, buttons);

            form.Dispose();

            return result;
        }

        /// <summary>
        /// Shows a MessageBox in the foreground
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="title">Title</param>
        /// <param name="buttons">MessageBox style</param>
        /// <param name="icon">MessageBox icon</param>
        /// <returns>Dialog result</returns>
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            Form form = CreateForm();

            DialogResult result = MessageBox.Show(form, message, title, buttons, icon);

            form.Dispose();

            return result;
        }

        /// <summary>
        /// Builds a 1x1 topmost form placed past the virtual screen edge to act as an invisible
        /// owner for the message box.
        /// </summary>
        private static Form CreateForm()
        {
            Form form = new Form()
                                    {
                                        Size = new Size(1, 1),
                                        StartPosition = FormStartPosition.Manual
                                    };

            // VirtualScreen spans all monitors, so the offset puts the form outside every display.
            Rectangle rect = SystemInformation.VirtualScreen;
            form.Location = new Point(rect.Bottom + 10, rect.Right + 10);

            // The form has to be shown before it can take focus and be brought to the front.
            form.Show();

            form.Focus();
            form.BringToFront();
            form.TopMost = true;

            return form;
        }
    }
}
