/*
 * Abstract base whose subclasses Privilege collects into ServerPrivilegeTypes.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security
{
    public abstract class ServerPrivilege : Privilege
    {
    }
}
