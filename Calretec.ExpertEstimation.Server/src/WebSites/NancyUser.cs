/*
 * Adapts either a Windows identity or a claims principal to Nancy's user identity. Each
 * constructor fills only its own set of properties and leaves the other set null. UnifiedIdentity
 * and UnifiedPrincipal return the claims side when it is set, otherwise the Windows side.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;

namespace Calretec.ExpertEstimation.Server.WebSites
{
    public class NancyUser : global::Nancy.Security.IUserIdentity
    {
        public NancyUser(WindowsIdentity windowsIdentity)
        {
            Identity = windowsIdentity;
            Principal = new WindowsPrincipal(windowsIdentity);
            UserName = windowsIdentity?.Name;
        }

        public NancyUser(ClaimsPrincipal claimsPrincipal)
        {
            ClaimsPrincipal = claimsPrincipal;
            // If the principal's identity is not a ClaimsIdentity, the cast gives null, and
            // UserName is then null as well.
            ClaimsIdentity = claimsPrincipal.Identity as ClaimsIdentity;
            UserName = ClaimsIdentity?.Name;
            Identity = null;
            Principal = null;
        }

        public WindowsIdentity Identity { get; }
        public WindowsPrincipal Principal { get; }
        public ClaimsPrincipal ClaimsPrincipal { get; }
        public ClaimsIdentity ClaimsIdentity { get; }
        public string UserName { get; }
        public IIdentity UnifiedIdentity => ClaimsIdentity ?? (IIdentity)Identity;
        public IPrincipal UnifiedPrincipal => ClaimsPrincipal ?? (IPrincipal)Principal;

        /// <summary>
        /// Each claim is rendered with Claim.ToString. A user built from a WindowsIdentity has no
        /// ClaimsIdentity, so it yields an empty sequence.
        /// </summary>
        public IEnumerable<string> Claims => ClaimsIdentity?.Claims.Select(c => c.ToString()) ?? Enumerable.Empty<string>();
    }
}
