// Stand-in for ClickOnce (System.Deployment.Application), which Mono does not have: the console is
// never network-deployed here, so the update check finds nothing to do.
using System;

namespace System.Deployment.Application
{
    public class DeploymentDownloadException : Exception { }

    public class InvalidDeploymentException : Exception { }

    public class UpdateCheckInfo
    {
        public bool UpdateAvailable { get; private set; }
    }

    public class ApplicationDeployment
    {
        public static bool IsNetworkDeployed { get { return false; } }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException(); }
        }

        public UpdateCheckInfo CheckForDetailedUpdate() { return new UpdateCheckInfo(); }

        public void Update() { }
    }
}
