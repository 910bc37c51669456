/*
 * Picks the component the uninstall command acts on. An explicit value returns at once, and silent
 * mode without one logs an error and returns null. Otherwise the installed Server and Shell
 * versions are read from OfflineInstallService and turned into a menu. The user's pick is mapped
 * back to StartupArgsComponentType, and Exit becomes null.
 */
using System.Collections.Generic;
using Calretec.ProductSelector.Cli.Infrastructure;
using Calretec.ProductSelector.Core;
using Serilog;
using Spectre.Console;

namespace Calretec.ProductSelector.Cli
{
    public static partial class Program
    {
        /// <summary>
        /// A component given with -c is used as it is. Otherwise the user picks one of the installed
        /// components (or all of them when both are installed); null means nothing was chosen.
        /// </summary>
        private static StartupArgsComponentType? GetComponentToUninstall(OfflineInstallService offlineInstallService, StartupArgsComponentType? componentName, bool silent)
        {
            if (componentName.HasValue)
            {
                return componentName.Value;
            }

            // Without a component there is nobody to ask in silent mode.
            if (silent)
            {
                Log.Error("Argument error: '--componentname' is required with '--uninstall' in silent mode.");
                return null;
            }

            // A null version means the component is not installed. These version strings also
            // label the menu entries below.
            var serverVersion = offlineInstallService.GetInstalledVersion(Constants.Components.Server);
            var shellVersion = offlineInstallService.GetInstalledVersion(Constants.Components.Shell);

            var choices = new List<UninstallComponentType>();
            if (serverVersion != null)
            {
                choices.Add(UninstallComponentType.Server);
            }

            if (shellVersion != null)
            {
                choices.Add(UninstallComponentType.Shell);
            }

            // With nothing installed, no prompt is shown. ExecuteUninstall treats the null as a
            // no-op with exit code 0.
            if (choices.Count == 0)
            {
                Log.Information("No installed components found.");
                return null;
            }

            // All is offered only when both components are installed, so with one installed the
            // menu holds that component and Exit.
            if (choices.Count > 1)
            {
                choices.Add(UninstallComponentType.All);
            }

            // Exit is added last, so it is always on offer.
            choices.Add(UninstallComponentType.Exit);

            // The converter labels Server and Shell with the version strings read above. Any other
            // value shows as Exit.
            var choice = AnsiConsole.Prompt(
                new SelectionPrompt<UninstallComponentType>()
                    .Title("Select the component to uninstall:")
                    .AddChoices(choices)
                    .UseConverter(item => item switch
                    {
                        UninstallComponentType.Server => $"Server {serverVersion}",
                        UninstallComponentType.Shell => $"Shell {shellVersion}",
                        UninstallComponentType.All => "All",
                        _ => "Exit"
                    }));

            // Exit reaches the discard arm and returns null, the same result as having nothing
            // installed.
            return choice switch
            {
                UninstallComponentType.Server => StartupArgsComponentType.Server,
                UninstallComponentType.Shell => StartupArgsComponentType.Shell,
                UninstallComponentType.All => StartupArgsComponentType.All,
                _ => null
            };
        }
    }
}
