/*
 * Declares the security provider's checks: whether it is loaded and enabled, and access per node,
 * per current project or per server privilege.
 */
using System;

namespace Calretec.ExpertEstimation.Security
{
    public interface ISecurityProvider
    {
        bool IsLoaded { get; }
        bool IsSecurityEnabled { get; }

        bool HasAccessAtNode(Guid nodeId, Type privilegeType, bool bypassCache);

        bool HasAccessAtNode<T>(Guid nodeId, bool bypassCache) where T : Privilege;

        bool HasAccessForCurrentProject<T>() where T : Privilege;
        bool HasAccessForCurrentProject(Type privilegeType);

        /// <summary>
        /// T is constrained to Type, so the argument is itself a Type value, unlike the
        /// Privilege-constrained generics above.
        /// </summary>
        bool HasAccessForServerPrivilege<T>(T privilegeType) where T : Type;
    }
}
