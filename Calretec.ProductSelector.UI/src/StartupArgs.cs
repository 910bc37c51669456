using CommandLine;
using Calretec.ProductSelector.Core;
using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.UI
{
    /// <summary>
    /// Command-line options; the parsed instance is stored in ParsedStartupArgs only when parsing
    /// succeeds.
    /// </summary>
    public class StartupArgs
    {
        /// <summary>
        /// Stores the parsed user arguments.
        /// </summary>
        /// <remarks>
        /// Nullable to ensure lazy initialisation, seperating parsing and initialisation (of the main App meaning we don't start up lots of otehr stuff!).
        /// </remarks>
        public static StartupArgs? ParsedStartupArgs { get; set; }

        [Option('e', "extranet-url", Required = false, HelpText = "Extranet url override.")]
        public string? ExtranetUrl { get; set; }

        [Option('p', "productname", Required = false, HelpText = "Product to launch.")]
        public string? ProductName { get; set; }

        /// <summary>
        /// Parsed as an enum name; a value that is not a member fails with a
        /// BadFormatConversionError.
        /// </summary>
        [Option('c', "componentname", Required = false, HelpText = "Component name.")]
        public StartupArgsComponentType? ComponentName { get; set; }

        /// <summary>
        /// Hidden options still parse but are left out of the generated help text.
        /// </summary>
        [Option("componentversion", Required = false, HelpText = "Component version.", Hidden = true)]
        public string? ComponentVersion { get; set; }

        [Option('a', "restartaction", Required = false, HelpText = "Restart action.", Hidden = true)]
        public InstallActionType? RestartAction { get; set; }


        /// <summary>
        /// Tells us if we should skip province selector.
        /// </summary>
        /// <returns></returns>
        public bool ShouldLaunchProduct()
        {
            // A restart action takes precedence and always suppresses a direct product launch.
            if (RestartAction.HasValue)
            {
                return false;
            }

            // If product name is specified means the caller application wants to launch Product Selector as the
            // product launcher.
            if (string.IsNullOrWhiteSpace(ProductName) == false)
            {
                // If the Shell (the GUI) is selected
                if (ComponentName == StartupArgsComponentType.Shell)
                {
                    // A direct launch needs both a non-blank product name and the Shell component;
                    // any other combination opens the shell.
                    return true;
                }
            }

            return false;
        }
    }
}
