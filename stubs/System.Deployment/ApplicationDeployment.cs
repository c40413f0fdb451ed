// Stand-in for ClickOnce (System.Deployment.Application.ApplicationDeployment): the program runs from its
// folder and is never network-deployed.
using System;

namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        /// <summary>Only a network-deployed program has a deployment.</summary>
        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidOperationException("Programmet är inte installerat med ClickOnce."); }
        }

        public Version CurrentVersion { get; private set; }
    }
}
