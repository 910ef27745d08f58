/*
 * Returns the client name of the current Terminal Services session through Cassia, or an empty
 * string when any error occurs.
 */
using System;
using Cassia;

namespace TalviTia.GripsNow
{
    public class TerminalServer
    {
        public string GetWorkstationName()
        {
            try
            {
                var tsm = new TerminalServicesManager();
                return tsm.CurrentSession.ClientName;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return string.Empty;

        }
    }
}
