using System;
using System.Windows.Forms;

namespace Foxit32
{
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // set the path to the PDF document to be printed using the first 
            // command line argument

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FoxitActiveX(ParseFile(args.Length > 0 ? args[0] : null), ParsePrinter(args.Length > 1 ? args[1] : null)));
        }

        // return the name of the printer as a string
        private static string ParsePrinter(string printer)
        {
            // Skips a fixed nine-character prefix, then strips quotes; nine characters or fewer
            // yields "", meaning the default printer.
            if (!string.IsNullOrEmpty(printer) && printer.Length > 9)
                return printer.Substring(9).Replace("\"", "");

            return "";
        }

        // return the name of the file as a string
        private static string ParseFile(string file)
        {
            // Skips a fixed six-character prefix, then strips quotes; six characters or fewer
            // yields "", which exits with FileNameEmpty.
            if (!string.IsNullOrEmpty(file) && file.Length > 6)
                return file.Substring(6).Replace("\"", "");

            return "";
        }
    }
}
