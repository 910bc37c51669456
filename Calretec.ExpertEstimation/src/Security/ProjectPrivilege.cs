/*
 * Abstract base whose subclasses Privilege collects into ProjectPrivilegeTypes.
 */
using System.Security.Principal;

namespace Calretec.ExpertEstimation.Security
{
    public abstract class ProjectPrivilege : Privilege
    {
    }
}
