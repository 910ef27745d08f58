// Stand-in for NDde (DdeClient, DdeException): DDE is Windows-only. The client "connects" to the named
// service/topic and records every command it is given, one line each, in NDde.log in the working directory.
using System;
using System.IO;

namespace NDde
{
    public class DdeException : Exception
    {
        public DdeException(string message) : base(message) { }
    }
}

namespace NDde.Client
{
    public class DdeClient
    {
        private readonly string _service;
        private readonly string _topic;

        public DdeClient(string service, string topic)
        {
            _service = service;
            _topic = topic;
        }

        public bool IsConnected { get; private set; }

        public void Connect()
        {
            if (string.IsNullOrEmpty(_service) || string.IsNullOrEmpty(_topic))
                throw new DdeException("The client failed to connect to \"" + _service + "|" + _topic + "\".");
            IsConnected = true;
        }

        public void Execute(string command, int timeout)
        {
            if (!IsConnected)
                throw new DdeException("The client is not connected.");
            File.AppendAllText("NDde.log", _service + "|" + _topic + " " + command + Environment.NewLine);
        }
    }
}
