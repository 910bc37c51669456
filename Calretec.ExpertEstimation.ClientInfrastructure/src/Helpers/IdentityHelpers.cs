/*
 * Returns the Windows account name of the current process identity, or "Unknown User" when it is
 * blank, and the local machine's DNS host name.
 */
using System.Net;
using System.Security.Principal;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public static class IdentityHelpers
{
    public static string GetCurrentUserName()
    {
        var windowsIdentity = WindowsIdentity.GetCurrent();

        if (string.IsNullOrWhiteSpace(windowsIdentity.Name))
        {
            return "Unknown User";
        }
        return windowsIdentity.Name;
    }

    public static string GetCurrentMachineName()
    {
        return Dns.GetHostName();
    }
}
