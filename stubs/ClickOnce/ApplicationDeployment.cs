// Stands in for System.Deployment.Application.ApplicationDeployment (ClickOnce, a Windows deployment host;
// Mono's System.Deployment is an empty shell). Here the program is never ClickOnce-deployed.

namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        /// <summary>
        /// False: the program is not deployed by ClickOnce here.
        /// </summary>
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        /// <summary>
        /// Like ClickOnce, only valid for a ClickOnce-deployed program, so it throws here.
        /// </summary>
        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidOperationException("The application is not deployed by ClickOnce."); }
        }

        public string DataDirectory { get; private set; }
    }
}
