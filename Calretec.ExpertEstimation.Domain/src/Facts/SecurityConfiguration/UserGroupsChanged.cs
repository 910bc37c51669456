/*
 * Server-level fact that pairs a user id with the array of group ids passed for that user.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration
{
    public class UserGroupsChanged : IFact
    {
        public UserGroupsChanged(Guid userId, Guid[] groups)
        {
            UserId = userId;
            Groups = groups;
        }

        public Guid UserId { get; private set; }
        /// <summary>
        /// The array is kept by reference and is not copied.
        /// </summary>
        public Guid[] Groups { get; private set; }
    }
}
