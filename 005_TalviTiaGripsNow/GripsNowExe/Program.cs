using System;

namespace TalviTia.GripsNow
{
    /// <summary>
    /// The GripsNow client executable: runs the verb given on the command line.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            EditableConfig.LoadConfig();
            new GripsNow(args);
        }
    }
}
