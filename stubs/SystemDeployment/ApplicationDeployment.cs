// Stand-in for System.Deployment (ClickOnce), which is Windows-only: a program here is never a ClickOnce
// deployment, so IsNetworkDeployed is false and CurrentDeployment throws, as ClickOnce does for such a program.
namespace System.Deployment.Application
{
    public class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message) : base(message) { }
    }

    public class ApplicationDeployment
    {
        private ApplicationDeployment() { }

        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Application identity is not set."); }
        }

        public string DataDirectory
        {
            get { return null; }
        }
    }
}
