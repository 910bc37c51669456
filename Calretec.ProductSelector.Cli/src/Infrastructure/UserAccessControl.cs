/*
 * Implements IUserAccessControl with answers that need no system check: both permission queries
 * return true, RestartProcessAndElevate returns true without restarting, and RestartProcess does
 * nothing, so administrator gates backed by this class always pass.
 */
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Infrastructure;

namespace Calretec.ProductSelector.Cli.Infrastructure
{
    public sealed class UserAccessControl : IUserAccessControl
    {
        public bool DoesUserHasAdminPermissions()
        {
            return true;
        }

        public bool IsUserAdministrator()
        {
            return true;
        }

        public bool RestartProcessAndElevate(string? productName = null, string? componentName = null, string? componentVersion = null, InstallActionType? installAction = null)
        {
            return true;
        }

        public void RestartProcess()
        {
        }
    }
}
