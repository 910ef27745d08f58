/*
 * Picks the culture for parsing from the ParsingCulture setting, and uses the current thread
 * culture when the setting is blank.
 */
using I1UserInterface.Properties;
using System.Globalization;

namespace I1UserInterface
{
    public class SICInfo
    {
        public CultureInfo GetUICulture()
        {
            if (Settings.Default.ParsingCulture != "")
                try
                {
                    return CultureInfo.GetCultureInfo(Settings.Default.ParsingCulture);
                }
                catch
                {
                    // A culture name that cannot be resolved falls back here instead of throwing.
                    return CultureInfo.CurrentCulture;
                }
            else
                return CultureInfo.CurrentCulture;
        }
    }
}
