using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Shared setup of the small dialogs: a fixed dialog that sizes to its content, laid out as one
    /// column of rows with a row of buttons at the right.
    /// </summary>
    internal static class DialogLayout
    {
        public static void Setup(Form form, string caption)
        {
            form.Text = caption;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.AutoSize = true;
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            form.Padding = new Padding(12);
        }

        public static Button Button(string text, DialogResult result)
        {
            Button button = new Button();
            button.AutoSize = true;
            button.Text = text;
            button.DialogResult = result;
            return button;
        }

        /// <summary>A right-aligned row of the buttons, in the order given.</summary>
        public static FlowLayoutPanel Buttons(params Button[] buttons)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.AutoSize = true;
            panel.WrapContents = false;
            panel.FlowDirection = FlowDirection.RightToLeft;
            panel.Dock = DockStyle.Fill;
            for (int i = buttons.Length - 1; i >= 0; i--)
                panel.Controls.Add(buttons[i]);
            return panel;
        }

        /// <summary>Puts the rows one below the other into the form.</summary>
        public static TableLayoutPanel Column(Form form, params Control[] rows)
        {
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            for (int i = 0; i < rows.Length; i++)
                layout.Controls.Add(rows[i], 0, i);
            form.Controls.Add(layout);
            return layout;
        }
    }
}
