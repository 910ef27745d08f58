using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Asks whether the rows of a receipt that is already in the grid are replaced.
    /// </summary>
    public static class ReplaceReceiptMessageBox
    {
        public static DialogResult Show()
        {
            using (YesNoMessageBox box = new YesNoMessageBox())
            {
                box.Text = UILocals.MsgCaptionQuestion;
                box.Content.Text = "The goods of this receipt are already entered. Replace them with the receipt found?";
                return box.ShowDialog();
            }
        }
    }
}
