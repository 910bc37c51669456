/*
 * Fact for a change to a base resource's rate adjustment. It keeps the resource and the decimal
 * adjustment it had before.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class BaseResourceRateAdjustmentChanged : ProjectRelatedFact
    {
        public BaseResourceRateAdjustmentChanged(Guid projectId, IBaseResource baseResource, decimal previousValue) : base(projectId)
        {
            BaseResource = baseResource;
            PreviousValue = previousValue;
        }

        public IBaseResource BaseResource { get; set; }
        /// <summary>
        /// This is the prior adjustment. The caller compares it with the resource to see the new
        /// one.
        /// </summary>
        public decimal PreviousValue { get; set; }
    }
}
