/*
 * Contract for checking a Windows principal's membership in a built-in role, with an enum of
 * detection outcomes.
 */
using System.Security.Principal;

namespace Calretec.ExpertEstimation.Server.WebSites.Services;

public enum DetectGroupMembershipResult
{
    Success,
    NotInGroup,
    PrincipalServerDown,
}

public interface IAdService
{
    UserInGroupResponse IsUserInRole(WindowsPrincipal user, WindowsBuiltInRole role);
}
