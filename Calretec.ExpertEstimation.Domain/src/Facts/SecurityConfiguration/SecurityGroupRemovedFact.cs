/*
 * Server-wide fact that holds only the id of the security group that was removed.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration
{
    public class SecurityGroupRemovedFact : IFact
    {
        public SecurityGroupRemovedFact(Guid groupId)
        {
            GroupId = groupId;
        }

        public Guid GroupId { get; }
    }
}
