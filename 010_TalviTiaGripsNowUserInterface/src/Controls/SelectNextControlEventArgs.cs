/*
 * Event data that carries one flag, Shift. The constructor sets it, and the public setter can
 * change it later; the class adds nothing else to EventArgs.
 */
using System;
using System.Windows.Forms;

namespace TalviTia.GripsNow.UserInterface.Controls
{
    /// <summary>
    /// holds information about Shift key pressed 
    /// </summary>
    public class SelectNextControlEventArgs : EventArgs
    {
        private bool _shift;
      
        public bool Shift
        {
            get
            {
                return _shift;
            }
            set
            {
                _shift = value;
            }
        }
        public SelectNextControlEventArgs(bool shift)
        {
            _shift = shift;
         }
    }
}
