/*
 * Offers a drop-down of three input types whose positions match the values of the stored FileType.
 * It raises MyEvent whenever the selection changes, including the first selection made while
 * loading.
 */
using System;
using System.Windows.Forms;

namespace I1Console
{
    /// <summary>
    /// Chooses the input type: 0 fixed-width file, 1 XML file, 2 GripsNow. Starts at the stored FileType
    /// and raises MyEvent on every choice.
    /// </summary>
    public class TopConfig : UserControl
    {
        public event EventHandler MyEvent;

        private readonly ComboBox cbType = new ComboBox { Name = "cbType", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };

        public TopConfig()
        {
            cbType.Items.AddRange(new object[] { "Fixed-width file", "XML file", "GripsNow" });
            Controls.Add(cbType);
            Controls.Add(new Label { Text = "Input type", Dock = DockStyle.Top });
            // Selection changes made in code also fire this, so the Load handler and the
            // selectedIndex setter raise MyEvent too.
            cbType.SelectedIndexChanged += (s, e) => MyEvent?.Invoke(this, EventArgs.Empty);
            Load += (s, e) =>
            {
                int stored;
                // A FileType that is not a number, or lies outside 0 to 2, falls back to 1. For
                // example, "abc" or "5" selects XML file, while "2" selects GripsNow.
                cbType.SelectedIndex = int.TryParse(I1UserInterface.Properties.Settings.Default.FileType, out stored) && stored >= 0 && stored < cbType.Items.Count ? stored : 1;
            };
        }

        public int selectedIndex
        {
            get { return cbType.SelectedIndex; }
            // ComboBox accepts only -1, which clears the selection, up to 2; other values throw
            // ArgumentOutOfRangeException.
            set { cbType.SelectedIndex = value; }
        }
    }
}
