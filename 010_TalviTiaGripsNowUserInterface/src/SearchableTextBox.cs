using System;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Field control that hosts a text box; its text and text changes are the box's.
    /// </summary>
    public class SearchableTextBox : UserControl
    {
        private readonly TextBox textBox = new TextBox();

        public SearchableTextBox()
        {
            textBox.Dock = DockStyle.Fill;
            textBox.TextChanged += delegate(object sender, EventArgs e) { OnTextChanged(e); };
            Controls.Add(textBox);
            Height = textBox.PreferredHeight;
        }

        public TextBox TextBox
        {
            get { return textBox; }
        }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }
    }
}
