/*
 * Defines the command-line options that CommandLineParser fills from the arguments. It also
 * reduces the install and uninstall options to one InstallActionType, which Program.ExecuteCommand
 * switches on. Options left out keep their defaults of null or false.
 */
using CommandLine;
using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.Cli
{
    public sealed class CliStartupArgs
    {
        /// <summary>
        /// Install and Uninstall share one set name, so the parser accepts both together and
        /// GetInstallActionType settles which one applies.
        /// </summary>
        [Option('i', "install", Required = false, HelpText = "Install the component using the specified zip file.", SetName = "Installation")]
        public string? Install { get; set; }

        [Option('u', "uninstall", Required = false, HelpText = "Uninstall component.", SetName = "Installation")]
        public bool Uninstall { get; set; }

        /// <summary>
        /// Hidden keeps this option out of the generated help text while it is still parsed.
        /// </summary>
        [Option('e', "extranet-url", Required = false, HelpText = "Extranet url override.", Hidden = true)]
        public string? ExtranetUrl { get; set; }

        /// <summary>
        /// Nullable so that an omitted option stays null; ExecuteUninstall passes it on as given.
        /// </summary>
        [Option('c', "componentname", Required = false, HelpText = "Component name.")]
        public Core.StartupArgsComponentType? ComponentName { get; set; }

        [Option('s', "silent", Required = false, HelpText = "Silently install or uninstall. When installing use the --agree-eula command line argument to agree to the Calretec End User Licence Agreement (EULA).")]
        public bool Silent { get; set; }

        [Option("agree-eula", Required = false, HelpText = "Agree to the Calretec End User Licence Agreement (EULA). Required for silent installation.")]
        public bool AgreeEula { get; set; }

        [Option("show-eula", Required = false, HelpText = "Show the Calretec End User Licence Agreement (EULA) using the specified zip file. EULA opens in Microsoft Word or Notepad. Ensure you have read before using the --agree-eula command line argument.")]
        public string? ShowEula { get; set; }
        
        [Option('v', "verbose", Required = false, HelpText = "Verbose")]
        public bool Verbose { get; set; }

        /// <summary>
        /// Uninstall is checked first, so it wins over Install. A blank or whitespace-only install
        /// path counts as no action and yields None.
        /// </summary>
        public InstallActionType GetInstallActionType()
        {
            if (Uninstall)
            {
                return InstallActionType.Uninstall;
            }

            if (!string.IsNullOrWhiteSpace(Install))
            {
                return InstallActionType.Install;
            }
            
            // None also covers a run with only --show-eula, which ExecuteCommand handles only in
            // this case.
            return InstallActionType.None;
        }
    }
}
