/*
 * Server-level fact that is not tied to a project, since it implements IFact directly. It carries
 * a group id and that group's privilege id array.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration
{
    public class GroupPrivilegesChanged : IFact
    {
        public GroupPrivilegesChanged(Guid group, Guid[] privilegeIds)
        {
            Group = group;
            PrivilegeIds = privilegeIds;
        }

        public Guid Group { get; private set; }
        /// <summary>
        /// The array reference is kept without copying.
        /// </summary>
        public Guid[] PrivilegeIds { get; private set; }
    }
}
