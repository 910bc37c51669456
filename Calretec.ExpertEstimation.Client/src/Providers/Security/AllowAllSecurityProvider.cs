/*
 * Implements ISecurityProvider with constant answers, so that every privilege check succeeds and
 * the provider always reports itself as loaded and security-enabled.
 */
using System;

using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.Providers.Security
{
    public class AllowAllSecurityProvider : ISecurityProvider
    {
        public bool IsLoaded
        {
            get { return true; }
        }

        public bool IsSecurityEnabled
        {
            // Security is reported as enabled even though none of the checks below can deny
            // access. Every check ignores its arguments, including a null node or privilege type.
            get { return true; }
        }

        public bool HasAccessAtNode(Guid nodeId, Type privilegeType, bool bypassCache)
        {
            return true;
        }

        public bool HasAccessAtNode<T>(Guid nodeId, bool bypassCache) where T : Privilege
        {
            return true;
        }

        public bool HasAccessForCurrentProject<T>() where T : Privilege
        {
            return true;
        }

        public bool HasAccessForCurrentProject(Type privilegeType)
        {
            return true;
        }

        public bool HasAccessForServerPrivilege<T>(T privilegeType) where T : Type
        {
            return true;
        }
    }
}
