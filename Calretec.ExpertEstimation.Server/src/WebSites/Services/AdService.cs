/*
 * Decides whether a Windows user counts as an administrator and returns a UserInGroupResponse. A
 * configuration flag picks one of two paths. The alternative path looks for the built-in
 * Administrators SID among the user's claims. The standard path asks IsInRole and, if that says no
 * on Windows, finds the user's SID and searches the local Administrators group, nested members
 * included. If the identity lacks a SID, the user is looked up by name on the local machine and
 * then in the domain.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Security.Principal;
using Claim = System.Security.Claims.Claim;

namespace Calretec.ExpertEstimation.Server.WebSites.Services
{
    public class AdService : IAdService
    {
        /// <summary>
        /// The well-known SID of the local built-in Administrators group.
        /// </summary>
        private const string WellKnownAdministratorsGroupSid = "S-1-5-32-544";
        private const string WellKnownAdministratorsGroupName = "Administrators";

        /// <summary>
        /// The role argument is used only on the standard path; the alternative path always checks
        /// Administrators.
        /// </summary>
        public UserInGroupResponse IsUserInRole(WindowsPrincipal user, WindowsBuiltInRole role)
        {
            if (UseAlternativeAdminGroupDetection())
            {
                return DetectAdminGroupMembershipUsingAlternativeProcess(user);
            }

            return DetectAdminGroupMembershipUsingStandardProcess(user, role);
        }

        private UserInGroupResponse DetectAdminGroupMembershipUsingAlternativeProcess(WindowsPrincipal user)
        {
            if (user.Identity is WindowsIdentity windowsIdentity)
            {
                var authenticatedUser = new WindowsPrincipal(windowsIdentity);
                // Contains is a substring test, so any claim whose value includes the SID text
                // counts as membership.
                var hasMember = authenticatedUser.UserClaims.Any(p => p.Value.Contains(WellKnownAdministratorsGroupSid));
                if (hasMember)
                {
                    return new UserInGroupResponse(DetectGroupMembershipResult.Success);
                }
            }

            return new UserInGroupResponse(DetectGroupMembershipResult.NotInGroup);
        }

        private UserInGroupResponse DetectAdminGroupMembershipUsingStandardProcess(WindowsPrincipal user, WindowsBuiltInRole role)
        {
            var isInRole = user.IsInRole(role);
            if (isInRole)
            {
                return new UserInGroupResponse(DetectGroupMembershipResult.Success);
            }

            // The local and domain account stores (System.DirectoryServices.AccountManagement)
            // exist only on Windows; elsewhere there is no group to look the user up in.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return new UserInGroupResponse(DetectGroupMembershipResult.NotInGroup);
            }

            var getSidResult = GetSidFromIdentity(user, out var sid);
            if (getSidResult != DetectGroupMembershipResult.Success)
            {
                // Lookup failures such as PrincipalServerDown are passed to the caller unchanged.
                return new UserInGroupResponse(getSidResult);
            }

            var resultNonAdmin = DetectSidMembershipInLocalAdministratorsGroup(sid);
            if (!resultNonAdmin)
            {
                return new UserInGroupResponse(DetectGroupMembershipResult.NotInGroup);
            }

            return new UserInGroupResponse(DetectGroupMembershipResult.Success);
        }

        private bool DetectSidMembershipInLocalAdministratorsGroup(SecurityIdentifier sid)
        {
            using (var pc = new PrincipalContext(ContextType.Machine, null))
            {
                // The group is looked up by SID, not by name. If it is not found, the user is
                // reported as not a member.
                var group = GroupPrincipal.FindByIdentity(pc, IdentityType.Sid, WellKnownAdministratorsGroupSid);
                if (group == null)
                {
                    return false;
                }

                // GetMembers(true) expands nested groups. Only user principals are compared, by
                // SID equality.
                return group.GetMembers(true).OfType<UserPrincipal>().Any(p => sid == p.Sid);
            }
        }

        private DetectGroupMembershipResult GetSidFromIdentity( WindowsPrincipal user, out SecurityIdentifier sid )
        {
            // The SID from the Windows token is used when present. The directory search by name
            // runs only when the identity is not a WindowsIdentity or has no user SID.
            sid = (user.Identity as WindowsIdentity)?.User;
            if (sid == null)
            {
                var getUserPrincipalResult = GetCurrentUserPrincipal(user.Identity.Name, out var currentUserPrincipal);
                if (getUserPrincipalResult != DetectGroupMembershipResult.Success || currentUserPrincipal == null)
                {
                    return getUserPrincipalResult;
                }

                sid = currentUserPrincipal.Sid;
            }

            return DetectGroupMembershipResult.Success;
        }

        private static bool UseAlternativeAdminGroupDetection()
        {
            // Read on every call, with false as the default, so the standard path runs unless the
            // setting is switched on.
            return ApplicationConfigurationHelper.GetValueOrDefault("UseAlternativeAdminGroupDetection", false);
        }

        private UserPrincipal GetUserPrincipalForContextType(ContextType contextType, string userName)
        {
            using (var pc = new PrincipalContext(contextType, null))
            {
                return UserPrincipal.FindByIdentity(pc, userName);
            }
        }

        private DetectGroupMembershipResult GetCurrentUserPrincipal(string userName, out UserPrincipal userPrincipal)
        {
            // The local machine store is searched first, and the domain only when no local account
            // matches. Only an unreachable domain server is caught; other directory errors
            // propagate.
            var localUserPrincipal = GetUserPrincipalForContextType(ContextType.Machine, userName);
            if (localUserPrincipal != null)
            {
                userPrincipal = localUserPrincipal;
                return DetectGroupMembershipResult.Success;
            }

            try
            {
                var domainUserPrincipal = GetUserPrincipalForContextType(ContextType.Domain, userName);
                if (domainUserPrincipal != null)
                {
                    userPrincipal = domainUserPrincipal;
                    return DetectGroupMembershipResult.Success;
                }
            }
            catch (PrincipalServerDownException)
            {
                userPrincipal = null;
                return DetectGroupMembershipResult.PrincipalServerDown;
            }

            userPrincipal = null;
            // An account found in neither store is reported as NotInGroup.
            return DetectGroupMembershipResult.NotInGroup;
        }
    }
}
