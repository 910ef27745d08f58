// Stand-in for Cassia (Windows terminal services): there is no terminal session here, so the current
// session's client name is the machine's own name.
using System;

namespace Cassia
{
    public class TerminalServicesManager
    {
        public TerminalServicesSession CurrentSession
        {
            get { return new TerminalServicesSession(); }
        }
    }

    public class TerminalServicesSession
    {
        public string ClientName
        {
            get { return Environment.MachineName; }
        }
    }
}
