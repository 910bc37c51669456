/*
 * Fact that holds only the id of a deleted user. The property has a public setter.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration
{
    public class UserIsDeleted : IFact
    {
        public UserIsDeleted(Guid userId)
        {
            UserId = userId;
        }

        public Guid UserId { get; set; }
    }
}
