using System;
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow
{
    /// <summary>
    /// Example host: what a till does to open the GripsNow screen (POSUI) for a new cheque.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            EditableConfig.LoadConfig();
            new GripsNow(new ChequeRequest());
        }
    }
}
