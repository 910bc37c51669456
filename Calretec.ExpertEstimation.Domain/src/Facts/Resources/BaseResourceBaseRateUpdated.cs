/*
 * Carries a base resource whose base rate changed, together with the prior rate as a decimal, so
 * the old value can be compared with the resource's current one.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceBaseRateUpdated : ProjectRelatedFact
    {
        public BaseResourceBaseRateUpdated(Guid projectId, IBaseResource baseResource, decimal previousValue) : base(projectId)
        {
            BaseResource = baseResource;
            PreviousValue = previousValue;
        }

        /// <summary>
        /// The protected setter lets derived facts reassign the resource; outside code can only
        /// read it.
        /// </summary>
        public IBaseResource BaseResource { get; protected set; }
        public decimal PreviousValue { get; set; }
    }
}
