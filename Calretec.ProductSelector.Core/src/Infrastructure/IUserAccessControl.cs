using Calretec.ProductSelector.Core.Engine.Models;
using System.Security.Principal;

namespace Calretec.ProductSelector.Core.Infrastructure;

/// <summary>
/// Admin checks and process restarts. DoesUserHasAdminPermissions asks whether elevation is
/// possible, while IsUserAdministrator asks whether the process is already elevated.
/// RestartProcessAndElevate returns false when the user declines the prompt. Its optional arguments
/// tell the restarted instance what to resume, so leaving them null restarts without a pending
/// action.
/// </summary>
public interface IUserAccessControl
{
    /// <summary>
    /// Validates if the authenticated user has the possibility to use administrative privileges, if needed.
    /// </summary>
    bool DoesUserHasAdminPermissions();

    /// <summary>
    /// Checks if the user is running as Administrator for real.
    /// </summary>
    /// <returns>True if the current user is Administrator, False otherwise.</returns>
    bool IsUserAdministrator();

    /// <summary>
    /// Restarts the current console shell, by elevating the restarted instance to Administrator privilege.
    /// </summary>
    /// <param name="productName">Current installer.</param>
    /// <param name="componentName">Name of the component that is being installed or updated.</param>
    /// <param name="componentVersion">Version of the component that is being installed or updated.</param>
    /// <param name="installAction">What to do after restart (install or upgrade).</param>
    /// <returns>True, if the users responded OK to the elevation prompt.</returns>
    /// <remarks>For MSIX installers on Windows 10 version 21342 and higher, this will throw up a nice large "I have no idea what this is or where it comes from!" warning to the user. Of course, they will have already agreed to this when they selected the install MSIX.</remarks>
    bool RestartProcessAndElevate(string productName = null, string componentName = null, string componentVersion = null, InstallActionType? installAction = null);

    /// <summary>
    /// Restarts the current console shell
    /// </summary>
    void RestartProcess();
}
