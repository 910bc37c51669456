/*
 * Server-level fact with no project id. It pairs a group id with the array of user ids passed for
 * that group.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration
{
    public class GroupUsersChanged : IFact
    {
        public GroupUsersChanged(Guid groupId, Guid[] userIds)
        {
            GroupId = groupId;
            UserIds = userIds;
        }

        public Guid GroupId { get; private set; }
        /// <summary>
        /// This is the caller's array reference, stored without a null check.
        /// </summary>
        public Guid[] UserIds { get; private set; }
    }
}
