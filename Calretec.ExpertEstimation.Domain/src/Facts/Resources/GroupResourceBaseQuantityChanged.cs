/*
 * Carries a group resource whose base quantity changed, together with the previous quantity as a
 * decimal, so the old value can be compared with the resource's current one.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class GroupResourceBaseQuantityChanged : ProjectRelatedFact
    {
        public GroupResourceBaseQuantityChanged(Guid projectId, IGroupResource groupResource, decimal previousValue) : base(projectId)
        {
            GroupResource = groupResource;
            PreviousValue = previousValue;
        }

        public IGroupResource GroupResource { get; set; }
        public decimal PreviousValue { get; set; }
    }
}
