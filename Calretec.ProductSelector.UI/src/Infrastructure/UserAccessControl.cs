/*
 * Checks whether the current Windows user is an administrator, and relaunches the executable. One
 * relaunch is plain; the other uses the "runas" verb for elevation. The elevated path first asks
 * the user through the injected message box service and returns false if they decline. It can pass
 * the product, component, version and install action to the new instance as quoted command-line
 * arguments. Both paths start the new process before calling Application.Current.Shutdown, so the
 * current instance exits only once the relaunch has been started.
 */
using DevExpress.Mvvm;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.UI.Properties;
using Serilog;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    public sealed class UserAccessControl : IUserAccessControl
    {
        private const string WellKnownAdministratorsGroupSid =
            "S-1-5-32-544";   // See https://learn.microsoft.com/en-us/windows/win32/secauthz/well-known-sids
        private readonly IMessageBoxService _messageBoxService;

        public UserAccessControl(IMessageBoxService messageBoxService)
        {
            _messageBoxService = messageBoxService;
        }

        /// <summary>
        /// Looks for any claim whose value contains the administrators group SID.
        /// IsUserAdministrator instead asks WindowsPrincipal.IsInRole, so the two checks are
        /// separate and need not agree.
        /// </summary>
        public bool DoesUserHasAdminPermissions()
        {
            // Get the security principal for the Administrator role
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).UserClaims.Any(
                p => p.Value.Contains(WellKnownAdministratorsGroupSid));
        }

        public bool IsUserAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        public bool RestartProcessAndElevate(string productName = null, string componentName = null, string componentVersion = null, InstallActionType? installAction = null)
        {
            // A "No" answer stops here, before any process is started, and the method returns
            // false.
            if (!PromptForElevation())
            {
                return false;
            }

            var info = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName)
            {
                Verb = "runas",
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = true
            };

            // Arguments are added only when the product name, component name and install action
            // are all present; the version is optional. Each ends with a trailing space, and the
            // action is written as the enum's name without escaping.
            if (!string.IsNullOrEmpty(productName) && !string.IsNullOrEmpty(componentName) && installAction != null)
            {
                info.Arguments += $"--productname=\"{EscapeArgument(productName)}\" ";
                info.Arguments += $"--componentname=\"{EscapeArgument(componentName)}\" ";
                info.Arguments += $"--restartaction=\"{installAction}\" ";

                if (!string.IsNullOrWhiteSpace(componentVersion))
                {
                    info.Arguments += $"--componentversion=\"{EscapeArgument(componentVersion)}\" ";
                }
            }

            try
            {
                Log.Information("Relaunching product selector with admin");
                Process.Start(info);

                Log.Information("Shutdown current instance");
                // Shutdown runs only when Process.Start succeeded. If it throws, the catch below
                // returns false and the current instance keeps running.
                Application.Current.Shutdown();
            }
            catch (Win32Exception e)          // user didn't accept the uac prompt
            {
                Log.Logger.Error(e, $"[UserAccessControl[RestartProcessAndElevate] has failed");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same relaunch without the "runas" verb or any arguments. An exception from Process.Start
        /// is not caught here, so it reaches the caller before Shutdown runs.
        /// </summary>
        public void RestartProcess()
        {
            var info = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName)
            {
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = true
            };

            Log.Information("Relaunching product selector");
            Process.Start(info);

            Log.Information("Shutdown current instance");
            Application.Current.Shutdown();
        }

        #region Private Methods

        private bool PromptForElevation()
        {
            var dialogResult = _messageBoxService.Show(
                Resources.ElevationRequired,
                Resources.ElevationRequiredTitle,
                MessageBoxButton.YesNo);

            return dialogResult == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Escapes a value so it survives being wrapped in double quotes on a Windows command line.
        /// The first pattern doubles any backslashes that come before a quote and escapes the
        /// quote, so a"b becomes a\"b. The second doubles trailing backslashes, so C:\dir\ becomes
        /// C:\dir\\. Without that, the caller's closing quote would be read as an escaped quote.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
        }

        #endregion Private Methods
    }
}
