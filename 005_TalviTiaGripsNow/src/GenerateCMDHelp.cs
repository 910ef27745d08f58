/*
 * Prints the executable's command-line help to the console as a fixed sequence of localized text
 * lines, with no input and no return value. Each block is a heading from the Locals resources
 * followed by its description lines. GripsNowProperties.Tab prefixes the lines that sit indented
 * under a heading, and an empty WriteLine separates one block from the next. Changing the layout
 * means changing the order of these calls, while the wording itself lives in the resource strings.
 */
using System;
using TalviTia.GripsNow.localization;

namespace TalviTia.GripsNow
{
    /// <summary>
    /// This class is responsible to generate the help for GripsNow Client executable
    /// </summary>
    public class GenerateCMDHelp
    {
        /// <summary>
        /// This function is responsible to write in commandline
        /// the help for GripsNow Client executable
        /// </summary>
        public static void GenerateHelpOutput()
        {
            // The leading empty line separates the help text from whatever the console showed
            // before it.
            Console.WriteLine();
            Console.WriteLine(Locals.CMDgripsnowGeneralDescription0);
            Console.WriteLine(Locals.CMDgripsnowGeneralDescription1);
            Console.WriteLine(Locals.CMDgripsnowGeneralDescription2);
            Console.WriteLine(Locals.CMDgripsnowGeneralDescription3);
            Console.WriteLine(Locals.CMDgripsnowGeneralDescription5);
            Console.WriteLine();
            Console.WriteLine();
            // Usage block: the general call form with input file and output file, then the same
            // form with the optional parameter.
            Console.WriteLine(Locals.CMDgripsnowActionInputfileOutfile);
            Console.WriteLine(Locals.CMDgripsnowActionInputfileOutfileOptionalParam);
            Console.WriteLine();
            Console.WriteLine(Locals.CMDgripsnowAvailableActionHeadline);
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowAvailableActionparam);
            Console.WriteLine();

            // One block per action, each an unindented action line followed by its Tab-indented
            // description lines.
            Console.WriteLine(Locals.CMDgripsnowAvailableActionparamIssueCheque);
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowAvailableActionparamIssueChequeDescription);
            Console.WriteLine();

            Console.WriteLine(Locals.CMDgripsnowAvailableActionparamChequeRendered);
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowAvailableActionparamChequeRenderedDescription1);
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowAvailableActionparamChequeRenderedDescription2);
            Console.WriteLine();

            Console.WriteLine(Locals.CMDgripsnowAvailableActionparamIsTouristEligible);
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowAvailableActionparamIsTouristEligibleDecription);
            Console.WriteLine();

            Console.WriteLine(Locals.CMDgripsnowAvailableActionparamGetConfiguration);
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowAvailableActionparamGetConfigurationDecription);
            Console.WriteLine();

            Console.WriteLine(Locals.CMDgripsnowAvailableActionparamRenderResult);
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowAvailableActionparamRenderResultDecription);
            Console.WriteLine();

            // In the print block the Tab sits on the action line, and the description, sample
            // heading and example lines after it are printed without it.
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowActionPrint);
            Console.WriteLine(Locals.CMDgripsnowAvailableActionparamPrintDecription1);
            Console.WriteLine(Locals.CMDgripsnowAvailableActionparamPrintDecription2);
            Console.WriteLine(Locals.CMDgripsnowSample);
            Console.WriteLine(Locals.CMDgripsnowAvailableActionparamPrintDescriptionExample);
            Console.WriteLine();

            // The optional parameters get their own headline and are listed the same way as the
            // actions above.
            Console.WriteLine(Locals.CMDgripsnowAvailableOptionalparamHeadline);
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowAvailableOptionalparam);
            Console.WriteLine();

            Console.WriteLine(Locals.CMDgripsnowAvailableOptionalparamPerformance);
            Console.WriteLine(GripsNowProperties.Tab + Locals.CMDgripsnowAvailableOptionalparamPerformanceDescription);
            Console.WriteLine();
        }
    }
}
