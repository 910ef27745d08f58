	/*
	 * Exposes a shared one-character string holding the ASCII escape character.
	 */
	using System;

namespace TalviTia.GripsNow.Printer.Star.PrintGraphics
{
    public class StarPrintGraphics
    {
            public static string PrintImgPre = Convert.ToChar(0x1B).ToString();
    }
}
