/*
 * Lists the workstation ids given to Workstations. Once the dialog closes with DialogResult.OK
 * through the button, Enter or a double-click on a selected item, SelectedWorkstationId returns
 * the chosen id.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Lets the user choose one of the desk's workstations.
    /// </summary>
    public class WorkstationPicker : Form
    {
        private readonly ListBox lbWorkstations;

        public WorkstationPicker()
        {
            Text = "Workstation";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 260);
            lbWorkstations = new ListBox { Dock = DockStyle.Fill };
            Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            lbWorkstations.DoubleClick += (s, e) => { if (lbWorkstations.SelectedItem != null) DialogResult = DialogResult.OK; };
            Controls.Add(lbWorkstations);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        public void Workstations(List<string> ids)
        {
            // Each call replaces the whole list. When the list is not empty the first id is
            // preselected, so OK returns an id without any click; with no ids,
            // SelectedWorkstationId is null.
            lbWorkstations.Items.Clear();
            // A null list throws here, whereas CountryPicker skips a null list.
            foreach (string id in ids)
                lbWorkstations.Items.Add(id);
            if (lbWorkstations.Items.Count > 0)
                lbWorkstations.SelectedIndex = 0;
        }

        public string SelectedWorkstationId
        {
            get { return (string)lbWorkstations.SelectedItem; }
        }
    }
}
