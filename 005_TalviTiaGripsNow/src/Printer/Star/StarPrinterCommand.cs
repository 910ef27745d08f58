using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using log4net;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.UserDefinedExceptions;

#region Explain

/**
 * 
 [Basic Operation Flow]
  
  Initialize the printer in order to meet the other commands in the default state.
  
  ESC @ Hex : 1B 40h
  
  [To state]
   - Cancel the macro definition data.
   - Clear the print buffer.
   - Clear (revoke) the various mode state set by the command. However, macro executing mode-8 dot/9 dot mode is excluded.
 * 
 **/

#endregion

namespace TalviTia.GripsNow.Printer.Star
{
    public class StarConstControlFont
    {
        public const string Cha0 = "\0";
        public const string Cha1 = "\x0001";
        public const string Cha2 = "\x0002";
        public const string Cha3 = "\x0003";
        public const string Cha4 = "\x0004";
        public const string Cha5 = "\x0005";
        public const string Cha6 = "\x0006";
        public const string Cha7 = "\x0007";
        public const string Cha8 = "\x0008";
        public const string Cha9 = "\x0009";
        public const string ChaOff0 = "0";
        public const string ChaOff1 = "1";
        public const string ChaOff2 = "2";
        public const string ChaOff3 = "3";
        public const string ChaOff4 = "4";
        public const string ChaOff5 = "5";
        public const string ChaOff6 = "6";
        public const string ChaOff7 = "7";
        public const string ChaOff8 = "8";
        public const string ChaOff9 = "9";
        public const string Chaa = "a";
        public const string Chab = "b";
        public const string Chad = "d";
        public const string Chah = "h";
        /// <summary>
        /// Chai holds "h", the same as Chah.
        /// </summary>
        public const string Chai = "h";
        public const string Chal = "l";
        public const string Chap = "p";
        public const string Chat = "t";
        public const string Chaz = "z";
        public const string ChaC = "C";
        public const string ChaE = "E";
        public const string ChaF = "F";
        public const string ChaI = "I";
        public const string ChaJ = "J";
        public const string ChaN = "N";
        public const string ChaM = "M";
        public const string ChaO = "O";
        public const string ChaP = "P";
        public const string ChaQ = "Q";
        public const string ChaR = "R";
        public const string ChaW = "W";
        public const string QuestionMark = "?";
        public const string ExclamationMark = "!";
        public const string Underline = "_";
        public const string Minus = "-";


    }

    /// <summary>
    /// Each constant is a one-character string holding the control byte, so commands are built by
    /// string concatenation.
    /// </summary>
    public class StarConstControlCodes
    {
        public const string p = "p";
        public const string FS = "\x001C";
        public const string ESC = "\x001B";
        public const string GS = "\x001D";
        public const string RS = "\x001E";
        public const string SP = " ";

        // 0x40
        public const string ChaAt = "@";
        // null 0x00
        public const string NUL = "\0";

        // ASCII CHARACTERS

        // 0x01
        public const string SOH = "\x0001";

        // 0x02
        public const string STX = "\x0002";

        // 0x03
        public const string ETX = "\x0003";

        // 0x04
        public const string EOT = "\x0004";

        // 0x05
        public const string ENQ = "\x0005";

        // 0x06
        public const string ACK = "\x0006";

        // 0x07 - Alarm sound
        public const string BL = "\x0007";

        // 0x08 - Backspace
        public const string BS = "\x0008";

        // 0x09 - Horizontal tab
        public const string HT = "\x0009";

        // 0x0A
        public const string LF = "\x000A";

        // 0x0B - Vertical tab
        public const string VT = "\x000B";

        // 0x0C
        public const string FF = "\x000C";

        // 0x0D
        public const string CR = "\x000D";

        // 0x0F
        public const string SI = "\x000F";

        // 0x12
        public const string DC2 = "\x0012";

        public const string DC4 = "\x0014";

        public const string CAN = "\x0018"; // CancelCommandMode

        // 0x0E
        public const string SO = "\x000E";
    }

    /// <summary>
    /// Command that can be used without changing the printer mode.
    /// </summary>
    public class StarCommandsOther
    {
        #region Tokens

        public const string CAN = "\x0018";
        /// <summary>
        /// ESC @ resets the printer to its default state; see the explanation block above.
        /// </summary>
        public const string InitPrinter = "\x001B@";

        #endregion

        #region Basemodel_1 commands

        /// <summary>
        /// Request Status ENQ
        /// </summary>
        public const string RequestStatusENQ = "\x0005";

        /// <summary>
        /// Request Status EOT
        /// </summary>
        public const string RequestStatusEOT = "\x0004";

        /// <summary>
        /// Request Status ACK
        /// </summary>
        public const string RequestStatusACK = "\x001B\x0006\x0001";

        /// <summary>
        /// Reset Printer Hardware
        /// </summary>
        public const string ResetPrinterHardware = "\x001B?\x000A\0";

        /// <summary>
        /// Set printer's status Transmission condition ASB is Invalid  
        /// </summary>
        public const string SetStatusTransmissionCondASBisInvalid = "\x001B\x001Ea\0";

        /// <summary>
        /// Set printer's status Transmission condition ASB is Ialid
        /// </summary>
        public const string SetStatusTransmissionCondASBisIalid = "\x001B\x001Ea\x0001";

        #endregion
    }

    /// <summary>
    /// AutoCutter commands
    /// </summary>
    public class StarCommandsAutoCutter
    {
        /// <summary>
        /// Cut Fully Immediately
        /// </summary>
        public const string CutFullyImmediately = "\x001Bd\0";

        /// <summary>
        /// Cut partial Immediately
        /// </summary>
        public const string CutParticularImmediately = "\x001Bd\x0001";

        /// <summary>
        /// Cut fully after feeding cut position
        /// </summary>
        public const string CutFullyAfterFeedingCutPos = "\x001Bd\x0002";

        /// <summary>
        /// Cut fully after feeding cut position1
        /// </summary>
        public const string CutFullyAfterFeedingCutPos1 = "\x001Bd\x0003";

        /// <summary>
        /// Feed bar position
        /// </summary>
        public const string FeedBarPos = "\x001Bdt";
    }
}


namespace TalviTia.GripsNow.Printer.Star.Move
{
    public class StarCommandsToMovePosition
    {
        #region Print and line feed commands

        /// <summary>
        /// 1 Time Line Feed of 4mm
        /// </summary>
        public const string LineSpacing4mm = "\x001Bz\x0001";

        /// <summary>
        /// 1 Time Line Feed of 3mm
        /// </summary>
        public const string LineSpacing3mm = "\x001B0";

        /// <summary>
        /// Aligns left within a character string unit.
        /// </summary>
        public const string LeftAlignment = "\x001B\x001Da\0";

        /// <summary>
        /// Aligns right within a character string unit.
        /// </summary>
        public const string RightAlignment = "\x001B\x001Da\x0002";

        /// <summary>
        /// Aligns center within a character string unit.
        /// </summary>
        public const string CenterAlignment = "\x001B\x001Da\x0001";

        /// <summary>
        /// Feeding Pitch Specification: 4mm Pitch 1 Line Feed
        /// </summary>
        public static string OneTime4mmFeed(int feed)
        {
            // Values outside 1 to 255 fall back to 10, so the parameter always fits in one byte.
            if (feed < 0x01 || feed > 0xFF)
            {
                feed = 10;
            }

            // The feed count is sent as a single raw character after ESC J.
            return "\x001BJ" + System.Convert.ToString((char)feed);
        }

        /// <summary>
        /// Feeding Pitch Specification : 8mmPitch 1 Line Feed
        /// </summary>
        public static string OneTime8mmFeed(int feed)
        {
            if (feed < 0x01 || feed > 0xFF)
            {
                feed = 10;
            }

            return "\x001BI" + System.Convert.ToString((char)feed);
        }

        #endregion

        #region Page format commands

        /// <summary>
        /// Tear Off Position Specification
        /// </summary>
        public static string TearOff = "\x001Bd\x0002";

        #endregion

    }

    public class StarBaseConstAlignmentPosition
    {
        public const string Left = "\0"; // for Alignment Command
        public const string Center = "\x0001";
        public const string Right = "\x0002";
    }
}

namespace TalviTia.GripsNow.Printer.Star.Barcode
{
    public class StarPrintBarcode
    {
        #region Tokens
        public const string PrintBarcodePost = "\x001E";  // process mark "</BC>"
        /// <summary>
        /// Built from fixed parameter bytes 5, 1 and 7 followed by '}', so barcode data can follow
        /// directly inside the BC tags.
        /// </summary>
        public static string PrintBarcodePre = "\x001Bb" + System.Convert.ToString((char)0x05) + System.Convert.ToString((char)0x01) + System.Convert.ToString((char)0x07) + '}';
        #endregion

        /// <summary>
        /// The enum values are cast straight to characters, so each must fit in one byte.
        /// </summary>
        public static string CreateBarcodeCommand(
        StarBarcodeType barcodeType,
        StarBarcodePrintingCharBelowOrLF printChrOrLF,
        StarBarcodeMode barcodeMode,
        int barcodeHeight,
        string data)
        {

            StringBuilder sb = new StringBuilder();

            // Heights outside 1 to 255 fall back to 70.
            if (barcodeHeight < 0x01 || barcodeHeight > 0xFF)
            {
                barcodeHeight = 70;
            }

            // RS (0x1E) ends the barcode data, so the data itself must not contain that character.
            sb.Append("\x001Bb" + System.Convert.ToString((char)barcodeType) + System.Convert.ToString((char)printChrOrLF)
                    + System.Convert.ToString((char)barcodeMode) + System.Convert.ToString((char)barcodeHeight) + data + "\x001E");

            return sb.ToString();
        }
    }
}

namespace TalviTia.GripsNow.Printer.Star.PrinterSettings
{
    /// <summary>
    ///  International Character Set Command 
    /// </summary>
    public class StarCommandsToSelectCharactersset
    {
        public const string CharacterSetBaseCode = "\x001BR";
        public const string CharacterSetUSA = "\x001BR\0";
        public const string CharacterSetFrance = "\x001BR\x0001";
        public const string CharacterSetGermany = "\x001BR\x0002";
        public const string CharacterSetEngland = "\x001BR\x0003";
        public const string CharacterSetDenmark1 = "\x001BR\x0004";
        public const string CharacterSetSweden = "\x001BR\x0005";
        public const string CharacterSetItaly = "\x001BR\x0006";
        public const string CharacterSetSpain1 = "\x001BR\x0007";
        public const string CharacterSetJapan = "\x001BR\x0008";
        public const string CharacterSetNorway = "\x001BR\x0009";
        /// <summary>
        /// These escapes are hexadecimal, so Denmark2 sends 0x0A (10); the same applies to
        /// the entries after it.
        /// </summary>
        public const string CharacterSetDenmark2 = "\x001BR\x000A";
        public const string CharacterSetSpain2 = "\x001BR\x000B";
        public const string CharacterSetLatinAmerica = "\x001BR\x000C";
        public const string CharacterSetKorea = "\x001BR\x000D";
        public const string CharacterSetIreland = "\x001BR\x000E";

        /// <summary>
        ///  Legal Character Set for Czech, Slovak, Polish, Thai 
        /// </summary>
        public const string CharacterSetLegal = "\x001BRd";
    }

    public class StarBaseConstInternationalCharacterSet
    {
        public const string USA = "\0";
        public const string France = "\x0001";
        public const string Germany = "\x0002";
        public const string England = "\x0003";
        public const string Denmark1 = "\x0004";
        public const string Sweden = "\x0005";
        public const string Italy = "\x0006";
        public const string Spain1 = "\x0007";
        public const string Japan = "\x0008";
        public const string Norway = "\x0009";
        public const string Denmark2 = "\x000A";
        public const string Spain2 = "\x000B";
        public const string LatinAmerica = "\x000C";
        public const string Korea = "\x000D";
        public const string Ireland = "\x000E";

        /// <summary>
        ///  Legal Character Set for Czech, Slovak, Polish, Thai 
        /// </summary>
        public const string Legal = "d";
    }


    public class StarCommandsPageFormat
    {
        /// <summary>
        /// Set Page Length (sheet) Lines
        /// </summary>
        public static string SetPageLenghtLines(int lines)
        {
            // Lines outside 1 to 127 fall back to 1.
            if (lines < 0x01 || lines > 0x7f)
            {
                lines = 1;
            }

            return "\x001BC" + System.Convert.ToString((char)lines);
        }

        /// <summary>
        /// Set Page Length (sheet) Inches
        ///  Setting to more than 23 inches, Returns NAK and command will be ignored.
        /// </summary>
        public static string SetPageLenghtInches(int înches)
        {
            if (înches < 1 || înches > 0x16)
            {
                înches = 1;
            }

            // Sends ESC C followed by NUL, which selects inches rather than lines.
            return "\x001BC\0" + System.Convert.ToString((char)înches);
        }

        /// <summary>
        /// Set Bottom Margin (sheet)
        /// </summary>
        public static string SetMarginBottom(int lines)
        {
            // The bottom, left and right margin builders all map values outside 0 to 255 to 0,
            // which sets a zero margin.
            if (lines < 0x00 || lines > 0xff)
            {
                lines = 0;
            }

            return "\x001BN" + System.Convert.ToString((char)lines);
        }

        /// <summary>
        ///  Set Left Margin (line)
        /// </summary>
        public static string SetMarginLeft(int leftMargin)
        {
            if (leftMargin < 0x00 || leftMargin > 0xff)
            {
                leftMargin = 0;
            }

            return "\x001Bl" + System.Convert.ToString((char)leftMargin);
        }

        /// <summary>
        /// Set Right Margin (line)
        /// </summary>
        public static string SetMarginRight(int rightMargin)
        {
            if (rightMargin < 0x00 || rightMargin > 0xff)
            {
                rightMargin = 0;
            }

            return "\x001BQ" + System.Convert.ToString((char)rightMargin);
        }

        /// <summary>
        /// Cancel Bottom Margin
        /// </summary>
        public static string CancelBottomMargin = "\x001BO";
    }
}

namespace TalviTia.GripsNow.Printer.Star.Text
{
    /// <summary>
    ///  Star Command Format  
    /// </summary>
    public class StarCommandTextFormat
    {
        #region EMP Process Mark Commands

        /// <summary>
        /// Img	
        /// </summary>
        public static string Img = StarConstControlCodes.ESC;
        public static string ImgCancel = StarConstControlCodes.ESC;

        /// <summary>
        /// HFONT	
        /// </summary>
        //  0x0E -> SO
        //  0x14 -> DC4
        public static string Emphasized = StarConstControlCodes.SO;
        public static string EmphasizedCancel = StarConstControlCodes.DC4;

        /// <summary>
        /// 	BOLD
        /// </summary>
        public static string Bold = StarConstControlCodes.ESC + StarConstControlFont.ChaE;
        public static string BoldCancel = StarConstControlCodes.ESC + StarConstControlFont.ChaF;

        /// <summary>
        /// Invert
        /// </summary>
        //  0x0F -> SI
        //  0x12 -> DC2
        public static string Invert = StarConstControlCodes.SI;
        public static string InvertCancel = StarConstControlCodes.DC2;

        /// <summary>
        /// 	HIGHLIGHT, used for <INVERSE> and </INVERSE>
        /// </summary>
        public static string Highlight = StarConstControlCodes.ESC + "4";
        public static string HighlightCancel = StarConstControlCodes.ESC + "5";

        public static string Upperlining = StarConstControlCodes.ESC + StarConstControlFont.Underline + StarConstControlFont.Cha1;
        public static string UpperliningCancel = StarConstControlCodes.ESC + StarConstControlFont.Underline + StarConstControlFont.Cha0;

        public static string Underlining = StarConstControlCodes.ESC + StarConstControlFont.Minus + StarConstControlFont.Cha1;
        public static string UnderliningCancel = StarConstControlCodes.ESC + StarConstControlFont.Minus + StarConstControlFont.Cha0;

        #endregion

        /// <summary>
        /// Set character spacing in dots.
        /// </summary>
        public static string SetCharacterSpacing(int dots)
        {
            // Spacing outside 0 to 15 dots falls back to 0.
            if (dots < 0x00 || dots > 0x0f)
            {
                dots = 0;
            }

            return "\x001B " + System.Convert.ToString((char)dots);
        }
    }

    /// <summary>
    ///  To specify a dot pitch per a printing line.
    /// </summary>
    public class StarCommandsToSelectPitchPrintingDot
    {
        /// <summary>
        /// Normal (1.125mm = 12/64) 
        /// </summary>
        public const string Dot12PitchPrinting = "\x001BM";

        /// <summary>
        /// 14dot per line (1mm = 2/16, 9/16)
        /// </summary>
        public const string Dot14PitchPrinting = "\x001Bp";

        /// <summary>
        /// 15dot per line (1/7.5 inch = 3/24,6/24, 9/24, 12/24)
        /// </summary>
        public const string Dot15PitchPrinting = "\x001BP";

        /// <summary>
        /// 16dot per line (1/6 inch = 4/24,8/24, 12/24, 16/24)
        /// </summary>
        public const string Dot16PitchPrinting = "\x001B:";
    }

    /// <summary>
    /// To specify a dot pitch/dot height per a printing line.
    /// </summary>
    public class StarBaseConstDefineDotHeightPitchPrinting
    {
        public const string Dot12 = "M";
        public const string Dot14 = "p";
        public const string Dot15 = "P";
        public const string Dot16 = ":";
    }

    /// <summary>
    ///  To specify the height of a character.
    /// </summary>
    public class StarCommandCharacterHeightMagnification
    {
        public const string Normal = "\x001Bh\x0000";
        public const string Double = "\x001Bh\x0001";
        public const string Triple = "\x001Bh\x0002";
        public const string Quadruple = "\x001Bh\x0003";
        public const string Quintuple = "\x001Bh\x0004";
        public const string Sextuple = "\x001Bh\x0005";
    }

    /// <summary>
    /// To specify the width of a character.
    /// </summary>
    public class StarCommandCharacterWidthMagnification
    {
        public const string Normal = "\x001BW\x0000";
        public const string Double = "\x001BW\x0001";
        public const string Triple = "\x001BW\x0002";
        public const string Quadruple = "\x001BW\x0003";
        public const string Quintuple = "\x001BW\x0004";
        public const string Sextuple = "\x001BW\x0005";
    }

    /// <summary>
    ///  To specify the height and width of a character.
    /// </summary>
    public class StarCommandCharacterHeightWidthMagnification
    {
        /// <summary>
        /// The caller passes the raw parameter bytes, such as the StarBaseConst magnification
        /// values, not the full ESC h or ESC W commands.
        /// </summary>
        public static string CharacterHeightWidthMagnification(string starCommandCharacterHeightMagnification, string starCommandCharacterWidthMagnification)
        {
            return "\x001Bh" + starCommandCharacterHeightMagnification + "\x001BW" + starCommandCharacterWidthMagnification;
        }
    }

    /// <summary>
    /// To cancel a character magnification mode.
    /// NOTE : This command is valid for each line.
    /// </summary>
    public class StarCommandCharacterMagnificationReset
    {
        public const string ResetHeight = "\x001B\x0014";
        public const string ResetWidth = "\x0014";
    }

    /// <summary>
    /// Char Unmagnify  
    /// Height Width
    /// </summary>
    public class StarBaseConstCharacterHeightWidthMagnification
    {
        public const string Unmagnify = "\x0000";
        public const string Double = "\x0001";
        public const string Triple = "\x0002";
        public const string Quadruple = "\x0003";
        public const string Quintuple = "\x0004";
        public const string Sextuple = "\x0005";
    }

}

// ReplaceChequeToken
namespace TalviTia.GripsNow.Printer.Star
{
    public class ReportToken
    {
        #region Token

        /// <summary>
        /// HFONT for reporttickets
        /// </summary>
        public const string HFONT = "<HFONT>";
        public const string HFONTEnd = "</HFONT>";

        /// <summary>
        /// Bold print font
        /// </summary>
        public const string BOLD = "<BOLD>";
        public const string BOLDEnd = "</BOLD>";

        /// <summary>
        /// Inverse print font(white character on black background)
        /// </summary>
        public const string INVERSE = "<INVERSE>";
        public const string INVERSEEnd = "</INVERSE>";

        /// <summary>
        /// Center alignment
        /// </summary>
        public const string CENTER = "<CENTER>";
        public const string CENTEREnd = "</CENTER>";

        /// <summary>
        /// Left alignment
        /// </summary>
        public const string LEFT = "<LEFT>";
        public const string LEFTEnd = "</LEFT>";

        /// <summary>
        /// Right alignment
        /// </summary>
        public const string RIGHT = "<RIGHT>";
        public const string RIGHTEnd = "</RIGHT>";

        public const string TEAROFF = "<TEAROFF/>";

        /// <summary>
        /// Bar Code print
        /// </summary>
        public const string BC = "<BC>";
        public const string BCEnd = "</BC>";

        /// <summary>
        /// Image print
        /// </summary>
        public const string IMG = "<IMG>";
        public const string IMGEnd = "</IMG>";

        #endregion
    }

    internal class ReplaceChequeToken
    {
        #region Token

        /// <summary>
        /// Filled once by the static constructor and only read afterwards; Add would throw on a
        /// duplicate tag.
        /// </summary>
        static readonly Dictionary<string, string> token = new Dictionary<string, string>();

        #endregion

        #region constructor

        static ReplaceChequeToken()
        {
            // esc + char like <> + Star PrinterSettings(Basemodel_5)
            token.Add(ReportToken.IMG, Printer.Star.Text.StarCommandTextFormat.Img);
            token.Add(ReportToken.IMGEnd, Printer.Star.Text.StarCommandTextFormat.ImgCancel);

            token.Add(ReportToken.BOLD, Printer.Star.Text.StarCommandTextFormat.Bold);
            token.Add(ReportToken.BOLDEnd, Printer.Star.Text.StarCommandTextFormat.BoldCancel);

            token.Add(ReportToken.HFONT, Printer.Star.Text.StarCommandTextFormat.Emphasized);
            token.Add(ReportToken.HFONTEnd, Printer.Star.Text.StarCommandTextFormat.EmphasizedCancel);

            token.Add(ReportToken.INVERSE, Printer.Star.Text.StarCommandTextFormat.Highlight);
            token.Add(ReportToken.INVERSEEnd, Printer.Star.Text.StarCommandTextFormat.HighlightCancel);

            // type5, printBarCode, below barCode char print, 0x7=barcode Height 
            token.Add(ReportToken.BC, Printer.Star.Barcode.StarPrintBarcode.PrintBarcodePre);
            token.Add(ReportToken.BCEnd, Printer.Star.Barcode.StarPrintBarcode.PrintBarcodePost);

            // Alignment  
            token.Add(ReportToken.CENTER, Printer.Star.Move.StarCommandsToMovePosition.CenterAlignment);
            // Closing alignment tags map to an empty string, so the alignment stays in effect
            // until another alignment tag sets a new one.
            token.Add(ReportToken.CENTEREnd, "");
            token.Add(ReportToken.LEFT, Printer.Star.Move.StarCommandsToMovePosition.LeftAlignment);
            token.Add(ReportToken.LEFTEnd, "");

            token.Add(ReportToken.RIGHT, Printer.Star.Move.StarCommandsToMovePosition.RightAlignment);
            token.Add(ReportToken.RIGHTEnd, "");

            // TEAROFF is self-closing and has no end tag.
            token.Add(ReportToken.TEAROFF, Printer.Star.Move.StarCommandsToMovePosition.TearOff);
        }

        #endregion

        #region Dictionary Methods

        public static bool ContainsKey(string key)
        {
            return token.ContainsKey(key);
        }

        public static bool TryGetValue(string key, out string value)
        {
            return token.TryGetValue(key, out value);
        }

        public static bool ContainsValue(string value)
        {
            return token.ContainsValue(value);
        }

        public static int Count
        {
            get
            {
                return token.Count;
            }
        }

        /// <summary>
        /// The live key collection is exposed, so callers can read it but not add or remove entries
        /// through it.
        /// </summary>
        public static Dictionary<string, string>.KeyCollection Keys
        {
            get
            {
                return token.Keys;
            }
        }

        public static Dictionary<string, string>.ValueCollection Values
        {
            get
            {
                return token.Values;
            }
        }
        #endregion
    }
}
