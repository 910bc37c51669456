/*
 * Implements ISecurityProvider with constant answers, so that every privilege check fails and the
 * provider reports itself as neither loaded nor security-enabled.
 */
using System;

using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.Providers.Security
{
    public class DenyAllSecurityProvider : ISecurityProvider
    {
        public bool IsLoaded
        {
            get { return false; }
        }

        public bool IsSecurityEnabled
        {
            // Security is reported as disabled, yet every check below still returns false whatever
            // its arguments. ExpertEstimationSecurityProvider behaves differently: it grants
            // everything while security is off.
            get { return false; }
        }

        public bool HasAccessAtNode(Guid nodeId, Type privilegeType, bool bypassCache)
        {
            return false;
        }

        public bool HasAccessAtNode<T>(Guid nodeId, bool bypassCache) where T : Privilege
        {
            return false;
        }

        public bool HasAccessForCurrentProject<T>() where T : Privilege
        {
            return false;
        }

        public bool HasAccessForCurrentProject(Type privilegeType)
        {
            return false;
        }

        public bool HasAccessForServerPrivilege<T>(T privilegeType) where T : Type
        {
            return false;
        }
    }
}
